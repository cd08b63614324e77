/*
 * Scrolls one hazard along negative z with the level. mDefaults places it and sets pEnabled, and
 * from then on Update moves it each frame.
 */
using UnityEngine;

public class clHazard_A : clHazard
{
	public override void mDefaults(int aType, int aID, Vector3 aPosition) 
	{
		pType = aType;
		pID = aID;

		pTransform.localPosition = aPosition;
		
		pEnabled = true;
	}

	private void mAdvance () {
		float lDistance = clGameData.pGame.pSpeed * Time.deltaTime;
		pTransform.localPosition = new Vector3 (pTransform.localPosition.x, pTransform.localPosition.y, pTransform.localPosition.z + -lDistance);

		// Once it is past the exit line, the hazard deactivates itself.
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
