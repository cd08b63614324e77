/*
 * Runs one enemy that scrolls along negative z at the game speed and may also walk along its own
 * heading. mDefaults must run first: it places and randomly turns the enemy, picks its starting
 * action and animation, then sets pEnabled. From then on Update calls mAdvance and then mMove each
 * frame.
 */
using UnityEngine;

public class clEnemy_A : clEnemy
{
	// Series of actions the character can do whilst running
	private enum enAction
	{
		Null,
		Idle,
		Eat,
		Walk,
		Run
	}
	private const float cMOVE_SPEED_RUN = 30.0f;
	private const float cMOVE_SPEED_WALK = 2.0f;
	private const string cCHARACTER_ANIM_RUN = "Fox_Run";
	private const string cCHARACTER_ANIM_EAT = "Fox_Eat";
	private const string cCHARACTER_ANIM_IDLE = "Fox_Idle";
	private const string cCHARACTER_ANIM_WALK = "Fox_Walk";

	private enAction pAction;
	private AnimatorStateInfo pAnimLayerState;

	// Extra references
	public BoxCollider pCollider;
	public Animator pAnimator;

	public override void mDefaults(int aType, int aID, Vector3 aPosition)
	{
		pType = aType;
		pID = aID;

		float lAngle = Random.Range(0.0f, 360.0f);

		pTransform.localPosition = aPosition;
		pTransform.localRotation = Quaternion.Euler(0.0f, lAngle, 0.0f);
		// The random angle picks the behaviour: 66 to 280 degrees inclusive walks, and any other
		// angle eats in place. For example, 90 walks, while 30 or 300 eats.
		if ((lAngle >= 66.0f) && (lAngle <= 280.0f))
		{
			pAnimator.Play(cCHARACTER_ANIM_WALK);
			pAction = enAction.Walk;
		}
		else
		{
			pAnimator.Play(cCHARACTER_ANIM_EAT);
			pAction = enAction.Eat;
		}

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

	private void mMove ()
	{
		// Only move if in game area
		mScreenEnter ();
		if (pView != enView.In)
			return;

		switch (pAction) {
		case enAction.Walk:

			// Walk Forward
			pTransform.Translate (Vector3.forward * (cMOVE_SPEED_WALK * Time.deltaTime));
			break;

		case enAction.Run:

			// Run forward
			pTransform.Translate (Vector3.forward * (cMOVE_SPEED_RUN * Time.deltaTime));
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
			mMove ();
		}
	}
}
