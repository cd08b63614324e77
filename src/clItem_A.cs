/*
 * Drives one item that scrolls along negative z with the level while its mesh spins. mDefaults
 * keeps the given position, clears the rotation and angle, then sets pEnabled so that Update calls
 * mAdvance and mRotate.
 */
using UnityEngine;

public class clItem_A : clItem 
{
	private float cROTATION_SPEED = 360.0f;

	private float pAngle;
	public Transform pMesh;

	public override void mDefaults(int aType, int aID, Vector3 aPosition) 
	{
		pType = aType;
		pID = aID;
		pTransform.localPosition = aPosition;
		pTransform.localRotation = Quaternion.identity;
		
		pAngle = 0.0f;
		pMesh.localRotation = Quaternion.identity;
		
		pEnabled = true;
	}

	private void mAdvance () {
		float lDistance = clGameData.pGame.pSpeed * Time.deltaTime;
		pTransform.localPosition = new Vector3 (pTransform.localPosition.x, pTransform.localPosition.y, pTransform.localPosition.z + -lDistance);

		if (pTransform.localPosition.z < clGameDefs.cELEMENT_EXIT_POSITION_Z)
		{
			gameObject.SetActive(false);
		}
	}

	private void mRotate()
	{
		// The mesh spins at 360 degrees per second, so after 0.25 seconds pAngle is 90, and Euler
		// wraps larger angles.
		pAngle += cROTATION_SPEED * Time.deltaTime;
		pMesh.localRotation = Quaternion.Euler(new Vector3(0.0f, pAngle, 0.0f));
	}
	
	private void Update()
	{
		mWarmUp ();

		// If on then update
		if (pEnabled)
		{
			mAdvance ();
			mRotate();
		}
	}
}
