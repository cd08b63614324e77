/*
 * Drives one item that scrolls along negative z with the level while its mesh spins. mDefaults
 * clears the rotation and angle and sets pEnabled, after which Update calls mAdvance and then
 * mRotate each frame.
 */
using UnityEngine;

public class clItem_B : clItem 
{
	private float cROTATION_SPEED = 360.0f;
	
	private float pAngle;
	public Transform pMesh;

	public override void mDefaults(int aType, int aID, Vector3 aPosition) 
	{
		pType = aType;
		pID = aID;
		
		// The given z is ignored, and every item of this type starts at cELEMENT_ENTER_POSITION_Z.
		pTransform.localPosition = new Vector3(aPosition.x, aPosition.y, clGameDefs.cELEMENT_ENTER_POSITION_Z);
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
	
	/// <summary>
	/// Only the child mesh turns, so the scroll of pTransform is not affected.
	/// </summary>
	private void mRotate()
	{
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
