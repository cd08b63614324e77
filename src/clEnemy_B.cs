/*
 * Runs one enemy that scrolls along negative z at the game speed until it passes the exit line and
 * deactivates. mDefaults places it with a random heading, resets pAction and pView, plays the eat
 * animation with the action set to Idle, and sets pEnabled. After that, Update calls mAdvance each
 * frame.
 */
using UnityEngine;

public class clEnemy_B : clEnemy
{
	// Series of actions the character can do whilst running
	private enum enAction
	{
		Null,
		Idle,
		Run
	}
	private const float cMOVE_SPEED = 30.0f;
	private const string cCHARACTER_ANIM_RUN = "Deer_Run";
	private const string cCHARACTER_ANIM_EAT = "Deer_Eat";
	private const string cCHARACTER_ANIM_IDLE = "Deer_Idle";
	private const string cCHARACTER_ANIM_WALK = "Deer_Walk";

	/// <summary>
	/// Full-path hashes of the idle and run states, in the form AnimatorStateInfo.fullPathHash
	/// reports for the base layer.
	/// </summary>
	private readonly int cANIM_STATE_IDLE = Animator.StringToHash ("Base Layer." + cCHARACTER_ANIM_IDLE);
	private readonly int cANIM_STATE_RUN = Animator.StringToHash ("Base Layer." + cCHARACTER_ANIM_RUN);
	
	private enAction pAction;
	private AnimatorStateInfo pAnimLayerState;

	// Extra references
	public BoxCollider pCollider;
	public Animator pAnimator;
	
	public override void mDefaults(int aType, int aID, Vector3 aPosition)
	{
		pType = aType;
		pID = aID;

		pTransform.localPosition = aPosition;
		pTransform.localRotation = Quaternion.Euler (0.0f, Random.Range (0.0f, 360.0f), 0.0f);
		pAction = enAction.Null;
		pView = enView.Null;

		pAnimator.Play (cCHARACTER_ANIM_EAT);
		pAction = enAction.Idle;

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
	/// Idle leaves the enemy wherever the scroll puts it, while Run moves it forward along its own
	/// heading at 30 units per second.
	/// </summary>
	private void mMove ()
	{
		// Only move if in game area
		mScreenEnter ();
		if (pView != enView.In)
			return;
		
		switch (pAction) {
		case enAction.Idle:
			// Do nothing
			break;

		case enAction.Run:

			// Run forward
			pTransform.Translate (Vector3.forward * (cMOVE_SPEED  * Time.deltaTime));
			break;
		default:

			break;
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
