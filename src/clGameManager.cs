/*
 * Drives the app flow with a top-level state machine polled in Update, which stops while
 * clGameData.pPaused is set. From the main menu, the play button fades out and starts a round.
 * Starting a round resets clGameData, sets the mode from the profile, creates the HUD and engine,
 * then fades in and enables the engine. When clEngine reports game over, the score and tokens are
 * saved and posted. The flow then waits for an interstitial ad or a timeout before requesting the
 * game over menu. Menu buttons pick a reset target; the reset fades out, resets shared data,
 * destroys the HUD and engine, and then goes to the main menu, the shop or a new round.
 */
using System;
using UnityEngine;

/*---------------------------------------------------------------------------------------
 *
 * 	Class name:		clGameManager
 * 
 *	Description:	General Game Informations
 *
---------------------------------------------------------------------------------------*/
public class clGameManager : MonoBehaviour 
{
	/// <summary>
	/// Seconds after game over before the game over menu is forced when an interstitial was
	/// requested but never loaded.
	/// </summary>
	private const float                                 cGAMEOVER_TIMEOUT_INTERSTITIAL  = 8.0f;
    /// <summary>
    /// Seconds after game over at which the waiting popup appears while that ad is still not
    /// loaded.
    /// </summary>
    private const float                                 cGAMEOVER_TIMEOUT_POPMSG        = 2.0f;

    /// <summary>
    /// Main menu sub-states: FadeIn, then Idle until the play button sets FadeOut, which starts a
    /// round.
    /// </summary>
    private enum enMenuCtrl                             { Null, FadeIn, Idle, FadeOut};
    /// <summary>
    /// Start sequence: FadeIn, then PlayerControl, which enables the engine and enters Play.
    /// </summary>
    private enum enStartSeq                             { Null, FadeIn, Enter, PlayerControl};
    /// <summary>
    /// Reset steps run one per frame: FadeOut, ResetData, DestroyObjs, then the step held in
    /// pResetTarget.
    /// </summary>
    private enum enResetGame                            { Null, FadeOut, ResetData, DestroyObjs, MainMenu, Shop, PlayLevel};
    /// <summary>
    /// Top-level state; Play and Idle do nothing here because the engine drives play and calls
    /// back.
    /// </summary>
    private enum enPrgCtrl                              { Null, Idle, Start, MainMenu, Play, Reset, Victory, GameOver };

    private bool						                pEnabled;
    private enPrgCtrl					                pPrgCtrl;

    private enStartSeq                                  pStartSeq;

    private enResetGame                                 pResetGame;                                                     // Request Game Reset     
    private enResetGame                                 pResetTarget;                                                   // Action to take after destroy objs

    private enMenuCtrl                                  pMainMenu;

    /// <summary>
    /// ID of the waiting popup, with 0 meaning none is shown; it keeps the popup from being
    /// requested twice.
    /// </summary>
    private int                                         pPopUpInterID;

    /// <summary>
    /// Seconds since the game over event; reset there and in mInitiate.
    /// </summary>
    private float                                       pDelayCounter;
    /// <summary>
    /// Frame delta copied only on frames that run, so a pause does not advance the game over
    /// timing.
    /// </summary>
    private float                                       pDeltaTime;        

    private bool                                        pTutorial;

	// -------------------------------------------------------------
	//
	//				 PRIVATE METHODS 
	// 
	// -------------------------------------------------------------
	private void mCreateEngine ()
	{
        // Makes a new engine on every call; the reset path destroys the old one first through
        // mHoldersDestroy.
        GameObject     goEngine     = (GameObject)GameObject.Instantiate(Resources.Load("Engine"));
        goEngine.name               = "Engine";

        clGameRefs.pEngine          = new clGenericHolder<clEngine>();
        clGameRefs.pEngine.mAssign(ref goEngine);
	}

	private void mCreateHUD()
	{
        // The HUD is reused across rounds and only recreated after mHoldersDestroy clears the
        // reference.
        if(clGameRefs.pHUD == null)
        {
            GameObject goHUD        = (GameObject)GameObject.Instantiate(Resources.Load("HUD"));

            clGameRefs.pHUD         = new clGenericHolder<clHUD>();
            clGameRefs.pHUD.mAssign(ref goHUD);
        }
    }

    private void mCreateMainMenu()
    {
        if ( clGameRefs.pMenuManager == null )
        {
            // Looks up an existing scene object by name; it must be present and active, since
            // GameObject.Find skips inactive objects.
            GameObject goMenuManager    = GameObject.Find("MenuManager");

            clGameRefs.pMenuManager     = new clGenericHolder<clMenuManager>();
            clGameRefs.pMenuManager.mAssign(ref goMenuManager);
            // Initialize runs only on the first call; later calls just switch back to menu index
            // 0.
            clGameRefs.pMenuManager.pScript.Initialize();
        }
        else
        {
            clGameRefs.pMenuManager.pScript.RequestMenuIndex(0);
        }

        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_JINGLE);
    }

    private void mHoldersEnabled(bool aEnable)
    {
        // Only the HUD is switched, and pHUD must exist at this point.
        clGameRefs.pHUD.pScript.mEnabled(aEnable);
        
    }

    private void mHoldersDestroy()
    {
        // Destroying the engine GameObject also removes the children clEngine parented under it.
        // Clearing the references lets the next round create fresh objects.
        if(clGameRefs.pHUD != null)
        {
            GameObject.Destroy(clGameRefs.pHUD.pObject);
            clGameRefs.pHUD = null;
        }

        if(clGameRefs.pEngine != null)
        {
            GameObject.Destroy(clGameRefs.pEngine.pObject);
            clGameRefs.pEngine = null;
        }
    }

    private void mCreateShop()
    {
        clGameRefs.pMenuManager.pScript.RequestMenuIndex(5);
    }

    private void mGameCenterPostScore()
    {
        // Posts the profile's best score rather than this round's points.
        long score              = clGameRefs.pProfileManager.mGetScoreBest();
        string leaderboard      = "SCORE";

        clGameCenterWrapper.pInstance.mReportScore(score, leaderboard);
    }

    private void mInitiate()
    {
        // Clears the flow fields; pPopUpInterID and pResetTarget keep their values.
        pTutorial           = false;

        pDelayCounter       = 0.0f;

        pStartSeq           = enStartSeq.Null;
        pResetGame          = enResetGame.Null;
        pMainMenu           = enMenuCtrl.Null;

        pPrgCtrl            = enPrgCtrl.Null; 
    }

    private void mMainMenu()
    {
        switch (pMainMenu)
        {
            case enMenuCtrl.FadeIn:
                // The fade is called every frame until it returns false, which the code takes as
                // finished.
                if (!clScreenFader.mFade((int)clScreenFader.enType.Effect, Color.black, 1.0f, 0.0f, 1.0f, true))
                {
                    pMainMenu = enMenuCtrl.Idle;
                }
                break;

            case enMenuCtrl.Idle:

                break;

            case enMenuCtrl.FadeOut:
                if (!clScreenFader.mFade((int)clScreenFader.enType.Effect, Color.black, 0.0f, 1.0f, 0.5f, false))
                {
                    // Music stops once the screen is dark, and the round then starts straight from
                    // here.
                    clGameRefs.pSoundManager.mStopMusic();
                    pMainMenu = enMenuCtrl.Null;
                    mPlayGame();
                }
                break;
        }
    }

    private void mPlayGame()
    {
        pTutorial = clGameRefs.pProfileManager.mGetTutorial();
        // mReset rebuilds pGame, so the mode and running flag must be set after it, and before
        // clEngine.Start reads the mode.
        clGameData.mReset();
        clGameData.pGame.pMode = (pTutorial) ? clGameData.enGameMode.Tutorial : clGameData.enGameMode.Normal;
        clGameData.pGame.pRunning = true;

        // The HUD is created before the engine, so it exists when the engine starts reporting
        // points.
        mCreateHUD();
        mCreateEngine();

        pStartSeq = enStartSeq.FadeIn;
        pPrgCtrl = enPrgCtrl.Start;
    }

    private void mStartSequence()
    {
        switch(pStartSeq)
        {
            case enStartSeq.FadeIn:
                if (!clScreenFader.mFade((int)clScreenFader.enType.Effect, Color.black, 1.0f, 0.0f, 1.0f, true))
                {
                    // Goes straight to PlayerControl once the fade ends.
                    pStartSeq = enStartSeq.PlayerControl;
                }
                break;

            case enStartSeq.PlayerControl:
                clGameRefs.pEngine.pScript.mEnabled(true);

                pStartSeq = enStartSeq.Null;
                pPrgCtrl = enPrgCtrl.Play;
                break;
        }
    }

    private void mGameReset()
    {
        switch(pResetGame)
        {
            case enResetGame.FadeOut:
                if (!clScreenFader.mFade((int)clScreenFader.enType.Effect, Color.black, 0.0f, 1.0f, 0.5f, false))
                {
                    // The HUD is disabled after the fade and before anything is reset.
                    mHoldersEnabled(false);
                    pResetGame = enResetGame.ResetData;
                }
                break;

            case enResetGame.ResetData:
                // Shared data, sound, playfield and assets are reset one frame before the objects
                // are destroyed.
                clGameData.mReset();

                clGameRefs.pSoundManager.mReset(true, true);

                clGameRefs.pPlayfield.mReset();
                clGameRefs.pAssetManager.mReset();

                pResetGame = enResetGame.DestroyObjs;
                break;

            case enResetGame.DestroyObjs:
                mHoldersDestroy();

                // Forces a managed garbage collection right after the HUD and engine references
                // are dropped.
                GC.Collect();

                // Continues with the target chosen by the button event.
                pResetGame = pResetTarget;
                break;

            case enResetGame.MainMenu:
                // mInitiate sets pResetGame back to Null, so the reset steps stop once the target
                // has run.
                mInitiate();
                mCreateMainMenu();
                pMainMenu = enMenuCtrl.FadeIn;
                pPrgCtrl = enPrgCtrl.MainMenu;
                break;

            case enResetGame.Shop:
                mInitiate();
                // Same as MainMenu, except the menu manager switches to index 5 rather than being
                // built or reset to index 0.
                mCreateShop();
                pMainMenu = enMenuCtrl.FadeIn;
                pPrgCtrl = enPrgCtrl.MainMenu;
                break;
           
            case enResetGame.PlayLevel:
                mInitiate();
                // mPlayGame moves the flow on to Start for the new round.
                mPlayGame();
                break;
        }
    }

    private void mVictory()
    {
        // Requests the same menu index as mRequestGameOverMenu, then stops polling.
        clGameRefs.pMenuManager.pScript.RequestMenuIndex(2);
        pPrgCtrl = enPrgCtrl.Null;
    }

    private void mGameOver()
    {
        pDelayCounter += pDeltaTime;

        // Example with an interstitial requested but not loaded: the check repeats from 0.5 s, the
        // waiting popup appears at 2 s, and the game over menu is shown anyway at 8 s. If the ad
        // loads first, it is shown and the flow goes Idle.
        if( pDelayCounter >= 0.5f )
        {
            if(clGameRefs.pAdManager.pRequest.pInterstitial)
            {
                if (clGameRefs.pAdManager.mIsInterstitialLoaded())
                {
                    clGameRefs.pAdManager.mShowInterstitial();                             
                    // Idle waits for mShowGameResults; a waiting popup opened earlier stays until
                    // mRequestGameOverMenu dismisses it.
                    pPrgCtrl = enPrgCtrl.Idle;
                }
                // if ad failed, show message before show menu   
                else
                {
                    
                    if( pDelayCounter >= cGAMEOVER_TIMEOUT_POPMSG && pPopUpInterID == 0)
                    {
                        pPopUpInterID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons((int)clPopupManager.enID.PopWaiting, "", "", "", false, 0.0f);
                    }

                    if( pDelayCounter >= cGAMEOVER_TIMEOUT_INTERSTITIAL )
                    {
                        mRequestGameOverMenu();                                                 
                    }
                }
            }
            // Show Game Over
            else
            {
                // With no interstitial requested, the menu follows half a second after game over.
                mRequestGameOverMenu();
            }
        }               
    }

    private void mRequestGameOverMenu()
    {
        if (pPopUpInterID > 0)
        {
            clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(pPopUpInterID);
            pPopUpInterID = 0;                    
        }

        clGameRefs.pMenuManager.pScript.RequestMenuIndex(2);
        // Null ends the game over polling, so the menu is requested only once.
        pPrgCtrl = enPrgCtrl.Null;
    }

    // -------------------------------------------------------------
    //
    //              PUBLIC METHODS
    // 
    // -------------------------------------------------------------      

    // -------------------------------------------------------------
    // Method:	mShowGameResults
    // 
    // -------------------------------------------------------------    
    public void mShowGameResults()
    {
        // Acts only when an interstitial has left the flow Idle, the round has ended and menu 2 is
        // not already active, so repeated calls do not request the menu again.
        if (pPrgCtrl == enPrgCtrl.Idle && !clGameData.pGame.pRunning && clGameRefs.pMenuManager.pScript.activeSubMenuIndex != 2)
        {
            mRequestGameOverMenu();
        }
    }

    // -------------------------------------------------------------
    // Method:	mStart
    // 		
    // -------------------------------------------------------------
    public void mStart()
	{
        // Entry point for the flow: Update does nothing until this sets MainMenu.
        clGameRefs.pAdManager.mShowBanner();
        mCreateMainMenu();
        pMainMenu = enMenuCtrl.FadeIn;
        pPrgCtrl = enPrgCtrl.MainMenu;
    }

    // -------------------------------------------------------------
    // Method:	mEventPlayerPoints
    // 
    // -------------------------------------------------------------
    public void mEventPlayerPoints()
    {
        // clEngine calls this every Action frame, so the HUD values refresh each frame.
        clGameRefs.pHUD.pScript.mUpdateValues();
    }

    // -------------------------------------------------------------
    // Method:	mEventPlayerTokens
    // 
    // -------------------------------------------------------------
    public void mEventPlayerTokens()
    {
        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_TOKEN);
        // Adds one token, while clEngine.mEventPlayerItem adds 200; either way pPoints includes
        // them from the next Action frame.
        clGameData.pProperties.pTokens ++;
        clGameRefs.pHUD.pScript.mUpdateValues();
    }
    

    // -------------------------------------------------------------
    // Method:	mEventBtTutorial
    // 
    // -------------------------------------------------------------
    public void mEventBtTutorial()
    {
        clGameRefs.pMenuManager.pScript.RequestMenuIndex(3);
    }

    // -------------------------------------------------------------
    // Method:	mEventMainMenuBtPlay
    // 
    // -------------------------------------------------------------
    public void mEventMainMenuBtPlay()
    {
        clGameRefs.pMenuManager.pScript.RequestClearMenu();
        // The fade out only advances while the flow is in MainMenu, because mMainMenu runs only in
        // that state.
        pMainMenu = enMenuCtrl.FadeOut;
    }

    // -------------------------------------------------------------
    // Method:	mEventPlayerGameOver
    // 
    // -------------------------------------------------------------    
    public void mEventPlayerGameOver()
    {
        clGameRefs.pAdManager.mAvaliate();

        // Clearing pRunning lets mShowGameResults act later.
        clGameData.pGame.pRunning = false;
        //menu off
        clGameRefs.pHUD.pScript.mHide();
        //save data

        clGameRefs.pProfileManager.mSetScore(clGameData.pProperties.pPoints);  
        // Adds the round's tokens to the shop balance; the profile is then saved before the
        // leaderboard post.
        clGameRefs.pProfileManager.mAddShopTokens(clGameData.pProperties.pTokens);
        clGameRefs.pProfileManager.mSaveData();

        mGameCenterPostScore();

        // The timeouts in mGameOver count from this moment.
        pDelayCounter = 0;
        pPrgCtrl = enPrgCtrl.GameOver;
    }


    // -------------------------------------------------------------
    // Method:	mEventGameOverBtMainMenu
    // 
    // -------------------------------------------------------------    
    public void mEventGameOverBtMainMenu()
    {
        // The three button events share the reset steps and differ only in pResetTarget.
        pResetGame = enResetGame.FadeOut;
        pResetTarget = enResetGame.MainMenu;
        pPrgCtrl = enPrgCtrl.Reset;     
    }

    // -------------------------------------------------------------
    // Method:	mEventBtShop
    // 
    // -------------------------------------------------------------
    public void mEventBtShop()
    {
        pResetGame = enResetGame.FadeOut;
        pResetTarget = enResetGame.Shop;
        pPrgCtrl = enPrgCtrl.Reset;
    }

    // -------------------------------------------------------------
    // Method:	mEventGameOverBtPlayAgain
    // 
    // -------------------------------------------------------------    
    public void mEventGameOverBtPlayAgain()
    {
        pResetGame = enResetGame.FadeOut;
        pResetTarget = enResetGame.PlayLevel;
        pPrgCtrl = enPrgCtrl.Reset;
    }


    // -------------------------------------------------------------
    //
    //              MONOBEHAVIOR METHODS 
    // 
    // -------------------------------------------------------------      
    

    // -------------------------------------------------------------
    //	Method:	    Awake
    //
    //  Called when the script instance is being loaded.
    //
    // -------------------------------------------------------------
    void Awake()
    {
        clNotificationCenter.AddObserver (this, "NTF_PAUSE");
    }

    // -------------------------------------------------------------
    //	Method:	    Start
    //
    //  Called when the script instance is being loaded.
    //
    // -------------------------------------------------------------
    private void Start () 
    {
        // Publishes this instance so clEngine can report points and game over; it is set in Start,
        // so code running in Awake cannot rely on it.
        clGameRefs.pGameManager = transform.GetComponent<clGameManager>();

        pEnabled = true;

        pPrgCtrl = enPrgCtrl.Null;
    }

    // -------------------------------------------------------------
    //  Method:	    Update
    //
    //  Called every frame, if the MonoBehaviour is enabled.
    //
    // -------------------------------------------------------------
    private void Update() 
	{        
        // A pause freezes the whole flow, including fades and game over timeouts.
        if( pEnabled && !clGameData.pPaused )
		{
            pDeltaTime = Time.deltaTime;

            switch (pPrgCtrl)
			{
                case enPrgCtrl.Idle:
					break;

                case enPrgCtrl.MainMenu:                   
                    mMainMenu();
                    break;

                case enPrgCtrl.Start:
                    mStartSequence();
                    break;

                case enPrgCtrl.Play:
                    break;

                case enPrgCtrl.Reset:
                    mGameReset();
                    break;

                case enPrgCtrl.Victory:
                    mVictory();
                    break;

                case enPrgCtrl.GameOver:
                    mGameOver();
                    break;
            }
        }
    }
}
