/*
 * Drives the player once mEnabled(true) is called. Update then steps through Start, Action, Crash
 * and finally Null. Start plays a two-phase entry move while controls already respond. In Action,
 * a touch dragged across the screen becomes pSpeed (the start X minus the current world X); this
 * speed moves the player between -27 and 9 in X and sets its yaw. On release, the speed eases to
 * zero over 0.25 s. Trigger contacts during Action collect items or crash the player, and Crash
 * then pulls the trail back over 0.5 s.
 */
using UnityEngine;

public class clPlayer : MonoBehaviour
{
#region Defines
	private const bool cDEBUG_INVINCIBLE					= false;
#endregion
#region EnumsClassesDeclarations
	private enum enDirection
	{
		Null = 0,
		Left,
		Right,
		Center,
		
	}
	
	/// <summary>
	/// Update does nothing in Null, which is reached after the crash trail finishes.
	/// </summary>
	private enum enPrgCtrl
	{
		Null = 0,
		Start,
		Action,
		Crash,
		
	};
	
	private enum enSceneCtrl
	{
		Null = 0,
		Enter,
		Fallback,
		
	};
	
	/// <summary>
	/// Holds the speed at release and the time elapsed since, for easing the speed back to zero.
	/// </summary>
	private struct stDecay
	{
		public float pTime;
		public float pSpeed;
	};
	
	/// <summary>
	/// pPosX is where the last turn sound was armed or played, pDelay is the time since it played,
	/// and pIdx is the next entry in cSOUNDTURN.
	/// </summary>
	public struct stSoundTurn
	{
		public bool pEnabled;
		public float pPosX;
		public float pDelay;
		public int pIdx;
	};
#endregion
#region Constants
	/// <summary>
	/// With pSpeed 2 at 60 fps, 2 × 16 / 60 ≈ 0.53 units move per frame.
	/// </summary>
	private const float cMOVE_MULTIPLY_FACTOR				= 16.0f;
	private const float cMOVE_LIMIT_POSITION_MIN_X			= -27.0f;
	private const float cMOVE_LIMIT_POSITION_MAX_X			= 9.0f;
	
	/// <summary>
	/// The yaw is recomputed absolutely each frame rather than added. Speed 0.1 at 1/60 s gives
	/// about 2.2 degrees.
	/// </summary>
	private const float cROTATION_MULTIPLY_FACTOR			= 1333.0f;
	private const float cDECAY_TIME_DURATION				= 0.25f;
#endregion
#region StructsClassesVariables
	private bool pEnabled;
	private enPrgCtrl pPrgCtrl;
	private Transform pTransform;
	private clControlBox pControlBox;
	private Camera pCamera;
	private Vector3 pTouchPos;
	private bool pTouchDown;
	private float pTouchSrcX;
	private float pSpeed;
	private stDecay pDecay;
	private stSoundTurn pSoundTurn;
	/// <summary>
	/// Thirteen turn sounds are played in this fixed order, wrapping back to the first.
	/// </summary>
	private readonly int[] cSOUNDTURN						= new int[] {
		clGameDefs.cSOUND_PLAYER_SLIDE_TURN_1, clGameDefs.cSOUND_PLAYER_SLIDE_TURN_2, clGameDefs.cSOUND_PLAYER_SLIDE_TURN_3,
		clGameDefs.cSOUND_PLAYER_SLIDE_TURN_1, clGameDefs.cSOUND_PLAYER_SLIDE_TURN_3, clGameDefs.cSOUND_PLAYER_SLIDE_TURN_2,
		clGameDefs.cSOUND_PLAYER_SLIDE_TURN_1, clGameDefs.cSOUND_PLAYER_SLIDE_TURN_3, clGameDefs.cSOUND_PLAYER_SLIDE_TURN_1,
		clGameDefs.cSOUND_PLAYER_SLIDE_TURN_2, clGameDefs.cSOUND_PLAYER_SLIDE_TURN_3, clGameDefs.cSOUND_PLAYER_SLIDE_TURN_1,
		clGameDefs.cSOUND_PLAYER_SLIDE_TURN_2 };
	private float pTrailTime;
#endregion
#region PublicVariables
	public Transform pMesh;
	public BoxCollider pCollider;
	public clManualTrail pTrail;
	public Transform pShadow;
#endregion
#region PrivateVariables
	private enSceneCtrl pSceneCtrl;
	private float pSceneTime;
	private bool pPlaySoundLanding;
	private bool pFirstTouch;
	private int pSoundSlideID;
#endregion
#region PrivateMethods

	/// <summary>
	/// Controls the speed decay transition
	/// </summary>
	private void mSpeedDecay()
	{
		pDecay.pTime += Time.deltaTime;
		float lProgress = (pDecay.pTime / cDECAY_TIME_DURATION);
		// The speed eases from the release value to 0 over 0.25 s, so half of the release speed
		// remains at 0.125 s. SmoothStep clamps, so afterwards pSpeed stays 0.
		pSpeed = Mathf.SmoothStep(pDecay.pSpeed, 0.0f, lProgress);
	}

	/// <summary>
	/// Control the effect started at the beginning of the game.
	/// </summary>
	private void mStartScene()
	{
		switch (pSceneCtrl)
		{
		// Over 0.5 s the player moves from Z -12 to -6 while the mesh rises 1.2 and tilts to -20
		// degrees.
		case enSceneCtrl.Enter:
			pSceneTime += Time.deltaTime;
			float lProgress = (pSceneTime / 0.5f);
			float lPosZ = Mathf.SmoothStep(-12.0f, -6.0f, lProgress);
			float lMeshY = Mathf.SmoothStep(0.0f, 1.2f, lProgress);
			float lTilt = Mathf.SmoothStep(0.0f, -20.0f, lProgress);
			pTransform.position = new Vector3(pTransform.position.x, pTransform.position.y, lPosZ);
			pMesh.localPosition = new Vector3(pMesh.localPosition.x, lMeshY, pMesh.localPosition.z);
			pMesh.localRotation = Quaternion.Euler(lTilt, 0.0f, 0.0f);
			if (lProgress >= 1)
			{
				pControlBox.mEnabled(true);
				// Subtracting 0.5 rather than zeroing carries the overshoot into the Fallback
				// timeline.
				pSceneTime = pSceneTime - 0.5f;
				pSceneCtrl = enSceneCtrl.Fallback;
			}
			break;
		case enSceneCtrl.Fallback:
			pSceneTime += Time.deltaTime;
			// Over 2 s the player eases back from Z -6 to -10. The mesh lands during the first 0.5
			// s of this phase.
			float lFallbackProgress = (pSceneTime / 2.0f);
			float lFallbackPosZ = Mathf.SmoothStep(-6.0f, -10.0f, lFallbackProgress);
			pTransform.position = new Vector3(pTransform.position.x, pTransform.position.y, lFallbackPosZ);
		
			lProgress = (pSceneTime / 0.5f);
			lMeshY = Mathf.SmoothStep(1.2f, 0.0f, lProgress);
			lTilt = Mathf.SmoothStep(-20.0f, 0.0f, lProgress);
			pMesh.localPosition = new Vector3(pMesh.localPosition.x, lMeshY, pMesh.localPosition.z);
			pMesh.localRotation = Quaternion.Euler(lTilt, 0.0f, 0.0f);

			// Progress 0.5 is 0.25 s into Fallback. The flag makes the landing and slide sounds
			// start only once.
			if (lProgress >= 0.5f && !pPlaySoundLanding)
			{
				pPlaySoundLanding = true;
                clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_LANDING);
				clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_SLIDE_MAIN, true);
			}
			
			// Action begins only after the full 2 s fallback.
			if (lFallbackProgress >= 1)
			{
				pSceneTime = 0;
				pPrgCtrl = enPrgCtrl.Action;
			}
			break;
		}
	}

	/// <summary>
	/// Manage the use of the on screen buttons
	/// </summary>
	private void mControls()
	{
		if (pControlBox.pEnabled)
		{
			// Fills pTouchPos with the touch position while the lower region is pressed.
			if (pControlBox.mIsControlPress(clControlBox.enControlButton.RegionDown, ref pTouchPos))
			{
				Vector3 v = pCamera.ScreenToWorldPoint(pTouchPos);
				
				// The engine is told about the first touch only once for this player.
				if (!pFirstTouch) {
					pFirstTouch = true;
					clGameRefs.pEngine.pScript.mEventPlayerFirstTouch();
				}
				
				if (!pTouchDown)
				{
					// Works for a touch event, using the position when an Input Down event occurs
					pTouchDown = true;
					// The world X at touch-down is the reference point for the drag speed on later
					// frames.
					pTouchSrcX = v.x;
					
					// Sounds
					pSoundTurn.pEnabled = false;
					pSoundTurn.pPosX = v.x;
				}
				else
				{
					// Moves after the event Input Down, relative to the initial position
					pSpeed = pTouchSrcX - v.x;

					// The sound
					float lDistance = Mathf.Abs(pSoundTurn.pPosX - v.x);
					// A turn sound plays once the finger has moved more than 1 unit from the armed
					// position. It can play again only after more than 1 s and a further move of
					// over 0.5 units.
					if (pSoundTurn.pEnabled == false && lDistance > 1.0f)
					{
						pSoundTurn.pDelay = 0.0f;
						clGameRefs.pSoundManager.mPlaySound(cSOUNDTURN[pSoundTurn.pIdx]);
						pSoundTurn.pIdx++;
						if (pSoundTurn.pIdx >= cSOUNDTURN.Length)
						{
							pSoundTurn.pIdx = 0;
						}
						pSoundTurn.pPosX = v.x;
						pSoundTurn.pEnabled = true;
					}
					
					if (pSoundTurn.pEnabled == true)
					{
						pSoundTurn.pDelay += Time.deltaTime;
					}
					
					if (pSoundTurn.pEnabled == true && pSoundTurn.pDelay > 1.0f && lDistance > 0.5f)
					{
						pSoundTurn.pDelay = 0.0f;
						pSoundTurn.pEnabled = false;
					}
				}
			}
			else
			{
				// Works for an event when touch ends
				if (pTouchDown)
				{
					// The sound
					pSoundTurn.pEnabled = false;
					pSoundTurn.pDelay = cDECAY_TIME_DURATION;
					
					// Sets speed transition
					pDecay.pTime = 0.0f;
					// The speed at release becomes the start of the decay. A new touch sets pSpeed
					// directly again.
					pDecay.pSpeed = pSpeed;
					
					pTouchDown = false;
				}
				
				// This runs on every frame without a touch, and keeps pSpeed at 0 once the decay
				// ends.
				mSpeedDecay();
			}
		}
	}

	/// <summary>
	/// Manages the Movement of the player.
	/// </summary>
	private void mMove()
	{
		float lMoveX = pSpeed * cMOVE_MULTIPLY_FACTOR * Time.deltaTime;
		float lTargetX = pTransform.position.x + lMoveX;				// This is the position that the player will move to
		// When the limit is hit, the drag origin is moved to the finger's current X. The next
		// frame's speed is then near zero, and moving back responds at once.
		if (lTargetX > cMOVE_LIMIT_POSITION_MAX_X)
		{
			pTouchSrcX = pCamera.ScreenToWorldPoint(pTouchPos).x;
			lTargetX = cMOVE_LIMIT_POSITION_MAX_X;
		}
		if (lTargetX < cMOVE_LIMIT_POSITION_MIN_X)
		{
			pTouchSrcX = pCamera.ScreenToWorldPoint(pTouchPos).x;
			lTargetX = cMOVE_LIMIT_POSITION_MIN_X;
		}
		
		pTransform.position = new Vector3(lTargetX, pTransform.position.y, pTransform.position.z);
	}

	/// <summary>
	/// Manages the rotation of the player.
	/// </summary>
	private void mRotate()
	{
		float lYaw = pSpeed * cROTATION_MULTIPLY_FACTOR * Time.deltaTime;
		// pSpeed 0 faces straight ahead again.
		pTransform.rotation = Quaternion.Euler(0.0f, lYaw, 0.0f);
	}

	private void mSetDeath()
	{
		// All sounds are stopped before the crash and hurt sounds play.
		clGameRefs.pSoundManager.mStopSound();
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_CRASH);
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_HURT);
		// Disabling the collider prevents further trigger contacts after death.
		pCollider.enabled = false;
		pControlBox.mEnabled(false);
		pMesh.gameObject.SetActive(false);
		pShadow.gameObject.SetActive(false);
	}
#endregion

	/// <summary>
	///  "Enables" the game play progress.
	/// </summary>
	public void mEnabled(bool aEnabled)
	{
		// These sounds play and the trail is shown whatever aEnabled is.
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_OPEN_DOOR);
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_WHOOSH);
		pTrail.gameObject.SetActive(true);
		pEnabled = aEnabled;
	}

	private void Awake()
	{
		pTransform = transform;
	}
	
	private void Start ()
	{
		// This needs clMenuCamera's Awake to have registered the holder.
		pCamera = clGameRefs.pMenuCamera.pScript.pCamera;
		pControlBox = new clControlBox();
		pControlBox.mEnabled(true);
		// The entry scene starts in its first phase and gameplay in Start, but nothing runs until
		// mEnabled(true).
		pSceneCtrl = enSceneCtrl.Enter;
		pPrgCtrl = enPrgCtrl.Start;
	}
	
	private void Update ()
	{
		if (pEnabled == true)
		{
			switch (pPrgCtrl)
			{
			case enPrgCtrl.Start:
				mStartScene();
				mControls();
				mMove();
				mRotate();
				break;
			case enPrgCtrl.Action:
				mControls();
				mMove();
				mRotate();
				// The shared player position is published only during Action.
				clGameData.pPlayer.pPosition = pTransform.position;
				break;
			case enPrgCtrl.Crash:
				// The trail offset eases from -1 to 0 over 0.5 s, and then the trail is hidden.
				pTrailTime += Time.deltaTime;
				float lProgress = (pTrailTime/0.5f);
				pTrail.offset = Mathf.SmoothStep(-1.0f, 0.0f, lProgress);
				if (lProgress >= 1)
				{
					pTrail.gameObject.SetActive(false);
					pPrgCtrl = enPrgCtrl.Null;
				}
				break;
			}
		}
	}
	
	private void OnTriggerEnter(Collider aOther)
	{
		// Contacts during the entry scene, after a crash and after Null are ignored.
		if (pPrgCtrl != enPrgCtrl.Action)
		{
			return;
		}
		
		switch (aOther.tag)
		{
		case "Item":
			// The item is deactivated before the event, so it cannot be collected twice.
			aOther.gameObject.SetActive(false);
			clGameRefs.pEngine.pScript.mEventPlayerItem(aOther.transform.position);
			break;
		case "Hazard":
			mSetDeath();
			clGameRefs.pEngine.pScript.mEventPlayerCrash();
			// Hazard and Enemy are handled identically: death, an engine event and then the trail
			// retract in Crash.
			pPrgCtrl = enPrgCtrl.Crash;
			break;
		case "Enemy":
			mSetDeath();
			clGameRefs.pEngine.pScript.mEventPlayerCrash();
			pPrgCtrl = enPrgCtrl.Crash;
			break;
		}
	}
}
