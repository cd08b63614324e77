/*
 * Drives a pooled prop. Once enabled, each frame it rises into view over a quarter second and
 * moves toward negative z at game speed. It deactivates after passing the exit z, ready for
 * clAssetManager to reuse it.
 */
using UnityEngine;

public class clProp_A : clProp
{
	private float cMOVE_SPEED = 32.0f;
	private float pTime;

	/// <summary>
	/// pTime restarts here, so a reused prop rises again.
	/// </summary>
	public override void mDefaults(int aType, int aID, Vector3 aPosition)
	{
		pTime = 0;
		pType = aType;
		pID = aID;
		pTransform.localPosition = aPosition;
		pTransform.localRotation = Quaternion.identity;
		pEnabled = true;
	}

	private void mAdvance()
	{
		// Frame step is speed times frame time; a speed of 20 at 0.02 seconds moves 0.4 units
		// toward negative z.
		float lDistance = clGameData.pGame.pSpeed * Time.deltaTime;
		this.pTransform.localPosition = new Vector3(this.pTransform.localPosition.x,
													this.pTransform.localPosition.y,
													this.pTransform.localPosition.z + -lDistance);
		// Deactivating returns the prop to the pool, since clAssetManager reuses only inactive
		// objects.
		if (this.pTransform.localPosition.z < clGameDefs.cELEMENT_EXIT_POSITION_Z)
		{
			gameObject.SetActive(false);
		}
	}

	private void mShow()
	{
		this.pTime += Time.deltaTime;
		// Rises from y -1 to 1 over 0.25 seconds; SmoothStep clamps once lLerp passes 1.
		float lLerp = this.pTime / 0.25f;
		this.pTransform.localPosition = new Vector3(
													this.pTransform.localPosition.x,
													Mathf.SmoothStep(-1.0f, 1.0f, lLerp),
													this.pTransform.localPosition.z);
	}

	void Update()
	{
		this.mWarmUp();

		// Rising and moving run only after mDefaults has set pEnabled.
		if (pEnabled)
		{
			this.mShow();
			this.mAdvance();
		}

	}
}
