/*
 * Scrolls one hazard along negative z with the level. mDefaults places it and sets pEnabled, after
 * which Update moves it every frame.
 */
using UnityEngine;

public class clHazard_H : clHazard
{
	public override void mDefaults(int aType, int aID, Vector3 aPosition) 
	{
		pType = aType;
		pID = aID;

		pTransform.localPosition = aPosition;
		
		pEnabled = true;
	}

	private void mAdvance () {
		// The scroll distance is speed times frame time, so speed 20 for 0.05 seconds moves the
		// hazard 1 unit.
		float lDistance = clGameData.pGame.pSpeed * Time.deltaTime;
		pTransform.localPosition = new Vector3 (pTransform.localPosition.x, pTransform.localPosition.y, pTransform.localPosition.z + -lDistance);

		if (pTransform.localPosition.z < clGameDefs.cELEMENT_EXIT_POSITION_Z)
		{
			gameObject.SetActive(false);
		}
	}
	
	private void Update()
	{
		mWarmUp ();

		// If on then update
		if (pEnabled)
		{
			mAdvance ();
		}
	}
}
