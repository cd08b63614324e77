/*
 * Runs one round of play as a per-frame state machine. At Start it creates the dispenser, player
 * and house as children of this object. In normal mode it enables them after one second; otherwise
 * it first runs the tutorial sub-sequence. During play it eases the shared game speed from zero up
 * to the default over one second, and each frame it adds distance, counter and points into
 * clGameData, then notifies clGameManager. Crash, item and first-touch callbacks arrive from
 * outside and switch states. A crash spawns a ragdoll and eases the speed back to zero over one
 * second, after which game over is reported once to clGameManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/*---------------------------------------------------------------------------------------
 *
 * 	Class name:		clEngine
 * 
 *	Description:	Loads assets and manages game engine
 *                  system
 *
---------------------------------------------------------------------------------------*/
public class clEngine : MonoBehaviour 
{											
	/// <summary>
	/// Engine states: a normal round goes Start to Action, a tutorial round goes Tutorial to
	/// Action, and a crash then leads through Crash to GameOver and finally Null, where Update does
	/// nothing.
	/// </summary>
	private enum enPrgCtrl			{ Null, Start, Tutorial, Action, Crash, GameOver };
    /// <summary>
    /// Sub-states inside Tutorial: Initiate waits one second, Idle waits for the first touch, Delay
    /// waits two seconds, and End waits half a second before play continues.
    /// </summary>
    private enum enTutorialCtrl     { Null, Initiate, Idle, Delay, End };

    private struct stTutorial
    {
        public  clTutorial          pScript;
        public  enTutorialCtrl      pPrgCtrl;
        /// <summary>
        /// Timer for the tutorial sub-states; Delay subtracts its two seconds instead of zeroing,
        /// so End's half second counts on from the overshoot.
        /// </summary>
        public  float               pTime;
    }

    /// <summary>
    /// Post-crash slowdown state, filled by mEventPlayerCrash.
    /// </summary>
    private struct stCrash
    {
        public  float               pTime;
        /// <summary>
        /// Game speed captured at the crash, the start value of the slowdown ramp.
        /// </summary>
        public  float               pSpeed;
    }

    private bool					pEnabled;	
	private enPrgCtrl				pPrgCtrl;
    /// <summary>
    /// Seconds shared by the Start delay and the speed ramps; the tutorial path never resets it, so
    /// Action carries on the ramp from where mTutorial left it.
    /// </summary>
    private float                   pTime;
    private Camera                  pCamera;

    /// <summary>
    /// Children created by mInitiate and parented to this object, so destroying the engine
    /// GameObject removes them as well.
    /// </summary>
    private clDispenser             pDispenser;
    private clPlayer                pPlayer;
    private clHouse                 pHouse;

    private stTutorial              pTutorial;
    private stCrash                 pCrash;


    // -------------------------------------------------------------
    //
    //              MONOBEHAVIOR METHODS 
    // 
    // -------------------------------------------------------------      
    

    // -------------------------------------------------------------
    //  Method:     Start
    //
    //  Called when the script instance is being loaded.
    //
    // -------------------------------------------------------------
	private void Start () 
    {
        // Read through the menu camera holder, which must already be assigned in clGameRefs or
        // this line throws.
        pCamera = clGameRefs.pMenuCamera.pScript.pCamera;
       
        mInitiate();

        // The tutorial sub-state is primed even in normal mode; it is only read while pPrgCtrl is
        // Tutorial.
        pTutorial.pPrgCtrl = enTutorialCtrl.Initiate;
        // Any mode other than Normal, Null included, takes the tutorial path;
        // clGameManager.mPlayGame sets the mode before it creates the engine.
        pPrgCtrl = (clGameData.pGame.pMode == clGameData.enGameMode.Normal) ? enPrgCtrl.Start : enPrgCtrl.Tutorial;
    }

    // -------------------------------------------------------------
    //  Method:     Update
    //
    //  Called every frame, if the MonoBehaviour is enabled.
    //
    // -------------------------------------------------------------
    private void Update() 
	{  
		// One step per frame; mEventPlayerCrash and mDisabled change pPrgCtrl from outside between
		// frames.
		switch (pPrgCtrl)
		{
            case enPrgCtrl.Start:
                // pTime is reset at the handoff, so the speed ramp in Action starts from zero
                // seconds.
                pTime += Time.deltaTime;
                // At 60 frames per second, about 60 frames pass before the objects are enabled.
                if(pTime >= 1)
                {
                    pTime = 0;
                    pDispenser.mEnabled(true);
                    pHouse.mEnabled(true);
                    pPlayer.mEnabled(true);

                    pPrgCtrl = enPrgCtrl.Action;  
                }   
                break;

            case enPrgCtrl.Tutorial:
                mTutorial();
                break;

            case enPrgCtrl.Action:
                pTime += Time.deltaTime;
                // Dividing by 1.0 makes the ramp last one second; SmoothStep clamps its third
                // argument to 0..1, so after that the speed stays at cGAME_SPEED_DEFAULT.
                float acc = pTime / 1.0f;

                // Eases in and out: at 0.25 s the speed is 40 × 0.15625 = 6.25, and at 0.5 s it is
                // 20.
                clGameData.pGame.pSpeed = Mathf.SmoothStep(0, clGameDefs.cGAME_SPEED_DEFAULT, acc);

                clGameData.pProperties.pMeters += clGameData.pGame.pSpeed * Time.deltaTime;
                // The counter grows at half the speed, so at full speed a second adds 40 meters
                // and 20 counter units.
                clGameData.pProperties.pCounter += (clGameData.pGame.pSpeed / 2) * Time.deltaTime;
                // Points are rebuilt every frame from the counter's whole part plus tokens, so
                // tokens added by events count from the next Action frame, and scoring stops once
                // the state leaves Action.
                clGameData.pProperties.pPoints = (int)(clGameData.pProperties.pCounter) + clGameData.pProperties.pTokens;
                // clGameManager refreshes the HUD from this call every frame of play.
                clGameRefs.pGameManager.mEventPlayerPoints();
                break;

          
            case enPrgCtrl.Crash:
                pCrash.pTime += Time.deltaTime;
                float dec = pCrash.pTime / 1.0f;

                // Eases from the speed captured at the crash down to zero over one second; from
                // 40, the speed is 20 after half a second.
                clGameData.pGame.pSpeed = Mathf.SmoothStep(pCrash.pSpeed, 0, dec);

                if (dec >= 1)
                {
                    // Hides the player's trail only once the slowdown is over; pTrail must be set
                    // on the player.
                    pPlayer.pTrail.gameObject.SetActive(false);
                    pPrgCtrl = enPrgCtrl.GameOver;
                }
                break;
                
            case enPrgCtrl.GameOver:
                // Lasts one frame: moving to Null right after the report keeps the manager from
                // saving and posting the score more than once.
                clGameRefs.pGameManager.mEventPlayerGameOver();
                pPrgCtrl = enPrgCtrl.Null;
                break;
        }
        
    }

    // -------------------------------------------------------------
    //
    //              PUBLIC METHODS
    // 
    // -------------------------------------------------------------      

    // -------------------------------------------------------------
    //  Method:     mEnabled
    //
    // -------------------------------------------------------------
    public void mEnabled(bool aEnabled)
    {
        // Only stores the flag; clGameManager calls this with true when its start sequence ends.
        pEnabled = aEnabled;
    }

    // -------------------------------------------------------------
    //  Method:     mDisabled
    //
    // -------------------------------------------------------------
    public void mDisabled()
    {
        // Disables the player and parks the state machine in Null; the dispenser and house are
        // left as they are.
        pPlayer.mEnabled(false);
        pPrgCtrl = enPrgCtrl.Null;
    }

    // -------------------------------------------------------------
    //  Method:     mEventPlayerCrash
    //
    // -------------------------------------------------------------    
    public void mEventPlayerCrash()
    {
        // A crash during the tutorial removes its overlay; the mode itself is left at Tutorial
        // here.
        if (clGameData.pGame.pMode == clGameData.enGameMode.Tutorial)
        {
            clTutorial.HideAndDestroy();
        }

        pDispenser.mEnabled(false);

        mCreateRagdoll();

        pCrash.pTime    = 0.0f;
        // Capturing the current speed keeps the slowdown continuous. A second call would spawn
        // another ragdoll and restart the one-second ramp from whatever speed remains.
        pCrash.pSpeed   = clGameData.pGame.pSpeed;
        pPrgCtrl = enPrgCtrl.Crash;
    }

    // -------------------------------------------------------------
    //  Method:     mEventPlayerItem
    //
    // -------------------------------------------------------------    
    public void mEventPlayerItem(Vector3 aPosition)
    {
        mCreatePoints(aPosition);
        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_GRAB_TOKEN);
        // Each item adds 200 tokens, and they count one for one in pPoints;
        // clGameManager.mEventPlayerTokens adds single tokens instead.
        clGameData.pProperties.pTokens += 200;
    }

    // -------------------------------------------------------------
    //  Method:     mEventPlayerFirstTouch
    //
    // -------------------------------------------------------------
    public void mEventPlayerFirstTouch()
    {
        // Touches count only while the tutorial is Idle, so touches before the overlay appears or
        // after Delay has begun are ignored.
        if (pPrgCtrl == enPrgCtrl.Tutorial && pTutorial.pPrgCtrl == enTutorialCtrl.Idle)
        {
            pTutorial.pPrgCtrl = enTutorialCtrl.Delay;
        }
    }


    // -------------------------------------------------------------
    //
    //              PRIVATE METHODS
    // 
    // -------------------------------------------------------------
    private void mCreateHouse()
    {
        GameObject goHouse = (GameObject)GameObject.Instantiate(Resources.Load("Game/House"));
        goHouse.name = "House";
        // Parenting under the engine lets clGameManager.mHoldersDestroy remove every child by
        // destroying the engine GameObject.
        goHouse.transform.parent = this.transform;

        pHouse = goHouse.GetComponent<clHouse>();
    }

    private void mCreateTutorial()
    {
        // Derives the path from the pause menu constant: Menus/MenuPaused becomes
        // Menus/Tutorial/Tutorial, so changing that constant moves this prefab path too.
        string path = clGameDefs.cPREFAB_MENU_PAUSED.Replace("MenuPaused", "Tutorial/Tutorial");
        GameObject goTutorial = (GameObject)GameObject.Instantiate(Resources.Load(path));
        goTutorial.name = "Tutorial";
        goTutorial.transform.parent = this.transform;

        pTutorial.pScript = goTutorial.GetComponent<clTutorial>();
    }

    private void mCreateDispenser()
    {
        GameObject goDispenser = (GameObject)GameObject.Instantiate(Resources.Load("Dispenser"));
        goDispenser.name = "Dispenser";
        goDispenser.transform.parent = this.transform;

        pDispenser = goDispenser.GetComponent<clDispenser>();
    }

    private void mCreatePlayer()
    {
        GameObject goPlayer = (GameObject)GameObject.Instantiate(Resources.Load("Game/Players/Player"));
        goPlayer.name = "Player";
        goPlayer.transform.parent = this.transform;

        pPlayer = goPlayer.GetComponent<clPlayer>();
    }

    private void mCreateRagdoll()
    {
        // Player becomes Ragdoll, which gives the resource path Game/Ragdoll.
        string path = clGameDefs.cPREFAB_PLAYER_NAME.Replace("Player", "Ragdoll");
        GameObject goRagdoll = (GameObject)GameObject.Instantiate(Resources.Load("Game/" + path));
        goRagdoll.name = "Ragdoll";
        goRagdoll.transform.parent = this.transform;
        // Copies the player's current pose so the ragdoll takes over where the player stopped.
        goRagdoll.transform.position = pPlayer.transform.position;
        goRagdoll.transform.rotation = pPlayer.transform.rotation;
    }


    private void mCreatePoints(Vector3 aPosition)
    {
        // Creation and placement are two separate asset manager calls; the position is applied
        // only by the second.
        clGameRefs.pAssetManager.mCreateAsset( (int)clAssetManager.enType.Assets, (int)clAssetManager.enAssetID.Points);
        clGameRefs.pAssetManager.mSetAssetDefaults( (int)clAssetManager.enType.Assets, (int)clAssetManager.enAssetID.Points, aPosition);
    }
   

    // -------------------------------------------------------------
    //  Method:     mInitiate
    //
    // -------------------------------------------------------------
    private void mInitiate()
    {
        // Runs from Start, so all three objects exist before any state enables them.
        mCreateDispenser();
        mCreatePlayer();
        mCreateHouse();
    }

    // -------------------------------------------------------------
    //  Method:     mTutorial
    //
    // -------------------------------------------------------------
    private void mTutorial()
    {
        //Tutorial
        switch (pTutorial.pPrgCtrl)
        {
            case enTutorialCtrl.Initiate:
                pTutorial.pTime += Time.deltaTime;
                if (pTutorial.pTime >= 1.0f)
                {
                    // The overlay is created only after the one-second wait, at the same moment
                    // the play objects are enabled.
                    mCreateTutorial();
                    pTutorial.pTime = 0;
                    pDispenser.mEnabled(true);
                    pHouse.mEnabled(true);
                    pPlayer.mEnabled(true);

                    pTutorial.pPrgCtrl = enTutorialCtrl.Idle;
                }
                break;

            // Stays here until mEventPlayerFirstTouch moves the sub-state to Delay.
            case enTutorialCtrl.Idle:
                break;

            case enTutorialCtrl.Delay:
                pTutorial.pTime += Time.deltaTime;
                if (pTutorial.pTime >= 2)
                {
                    // Subtracting keeps the overshoot: a time of 2.01 leaves 0.01 toward End's
                    // half-second wait.
                    pTutorial.pTime -= 2;
                    clTutorial.HideAndDestroy();
                    pTutorial.pPrgCtrl = enTutorialCtrl.End;
                }
                break;

            case enTutorialCtrl.End:
                pTutorial.pTime += Time.deltaTime;
                if (pTutorial.pTime >= 0.5f)
                {   
                    // Switches the round to Normal and clears the profile's tutorial flag so later
                    // rounds skip it; pTime is not reset, so Action continues the ramp.
                    clGameData.pGame.pMode = clGameData.enGameMode.Normal;
                    clGameRefs.pProfileManager.mSetTutorial(false);
                    pPrgCtrl = enPrgCtrl.Action;  
                }
                break;
        }

        // The speed ramp runs in every sub-state after Initiate, starting on the very frame
        // Initiate hands over to Idle, so the player already moves while the overlay waits for a
        // touch.
        if(pTutorial.pPrgCtrl != enTutorialCtrl.Initiate)
        {
            pTime += Time.deltaTime;
            float acc = pTime / 1.0f;

            clGameData.pGame.pSpeed = Mathf.SmoothStep(0, clGameDefs.cGAME_SPEED_DEFAULT, acc);
        }
    }
}
