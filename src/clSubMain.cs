/*
 * Runs the main-menu screen: it springs its main and top pivots in and out, and turns button
 * notifications into game-manager events, menu switches, an audio toggle, rating and sharing
 * calls. It also holds static helpers that other screens call, such as the two connectivity checks
 * and the rating launcher that the game-over screen uses.
 */
using UnityEngine;

public class clSubMain : clSubMenu
{
    [Header("Pivots")]
    public clMenuPositionComponent pMainPivot;
    public clMenuPositionComponent pTopPivot;

    [Header("Share")]
    public Texture2D gameIconShare;

    [Header("Shop")]
    public clMenuScaler shopScaler;
    bool ballAvailableToUnlock;

    public enum enDirection { Null, Forward, Backward };

    public static bool allowShowNewsfeed = false;

    /// <summary>
    /// The only check on the pivot is a log; a null pivot still fails later in the spring methods.
    /// </summary>
    void Start()
    {
        if (pMainPivot == null)
        {
            Debug.Log("ERROR: Main Pivot is null");
        }

        // Set on Start and cleared when Play is pressed; the flag is static, so it is read across
        // screens.
        allowShowNewsfeed= true;

   }

    void Update()
    {
    }

    /// <summary>
    /// True only when at least 100 tokens are held and a product remains purchasable: 99 tokens
    /// gives false whatever the shop holds.
    /// </summary>
    public bool VerifyBallsCanBePurchasedNow()
    {
        bool desiredValue = true;
        bool hasEnoughMoney = clGameRefs.pProfileManager.mGetShopTokens() >= 100;
        bool balltRemainBuyable = clGameRefs.pProfileManager.mGetProductsAvailableForPurchase();
        return ((hasEnoughMoney) && ( balltRemainBuyable == desiredValue ));
    }
    //--

    public override void SpringInComponents()
    {
        pMainPivot.SpringToShowingPosition();
        pTopPivot.SpringToShowingPosition();
    }

    public override void SpringOutComponents()
    {
        pMainPivot.SpringToHiddenPosition();
        pTopPivot.SpringToHiddenPosition();
    }

    /// <summary>
    /// UnRegisterObservers removes the same twelve names, so both lists must change together.
    /// </summary>
    public override void RegisterObservers()
    {
        base.RegisterObservers();

        clNotificationCenter.AddObserver(this, "NTF_BTN_PLAY");
        clNotificationCenter.AddObserver(this, "NTF_BTN_LIKE");
        clNotificationCenter.AddObserver(this, "NTF_BTN_TUTORIAL");
        clNotificationCenter.AddObserver(this, "NTF_BTN_RATE_APP");


        clNotificationCenter.AddObserver(this, "NTF_BTN_SHOP");

        clNotificationCenter.AddObserver(this, "NTF_BTN_GAME_CENTER");
        clNotificationCenter.AddObserver(this, "NTF_BTN_SOUND");

        clNotificationCenter.AddObserver(this, "NTF_SUB_MAIN_STATS");

        clNotificationCenter.AddObserver(this, "NTF_PUSH_NOTIFICATION_POPUP");

        clNotificationCenter.AddObserver(this, "NTF_BTN_SETTINGS");

        clNotificationCenter.AddObserver(this, "NTF_DBG_HEYZAP_SUITE");
        clNotificationCenter.AddObserver(this, "NTF_DBG_PUSH_NOTIFICATION");

    }

    public override void UnRegisterObservers()
    {
        base.UnRegisterObservers();

        clNotificationCenter.RemoveObserver(this, "NTF_BTN_PLAY");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_LIKE");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_TUTORIAL");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_RATE_APP");

        clNotificationCenter.RemoveObserver(this, "NTF_BTN_SHOP");

        clNotificationCenter.RemoveObserver(this, "NTF_BTN_GAME_CENTER");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_SOUND");

        clNotificationCenter.RemoveObserver(this, "NTF_SUB_MAIN_STATS");

        clNotificationCenter.RemoveObserver(this, "NTF_PUSH_NOTIFICATION_POPUP");

        clNotificationCenter.RemoveObserver(this, "NTF_BTN_SETTINGS");

        clNotificationCenter.RemoveObserver(this, "NTF_DBG_HEYZAP_SUITE");
        clNotificationCenter.RemoveObserver(this, "NTF_DBG_PUSH_NOTIFICATION");
    }

    public void NTF_DBG_HEYZAP_SUITE()
    {
    }

    private int pCheatCount;
    /// <summary>
    /// The counter wraps to 0 at 10 presses and changes nothing else; the audio toggles on every
    /// press.
    /// </summary>
    public void NTF_BTN_SOUND()
    {
        pCheatCount++;
        if (pCheatCount >= 10)
        {
            pCheatCount = 0;
        }
        mChangeAudioSetting();
    }

    /// <summary>
    /// Sound and music are flipped independently, so settings that differ stay different: sound on
    /// with music off becomes sound off with music on. After the flip, the click plays or all sound
    /// stops, and the default track starts looping or all music stops.
    /// </summary>
    private void mChangeAudioSetting()
    {
        clGameRefs.pSoundManager.mSetSoundCapabilities(!clGameRefs.pSoundManager.mGetSoundCapabilities());
        clGameRefs.pSoundManager.mSetMusicCapabilities(!clGameRefs.pSoundManager.mGetMusicCapabilities());

        if (clGameRefs.pSoundManager.mGetSoundCapabilities())
        {
            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_CLICK_TAP);
        }
        else
        {
            clGameRefs.pSoundManager.mStopSound();
        }

        if (clGameRefs.pSoundManager.mGetMusicCapabilities())
        {
            clGameRefs.pSoundManager.mPlayMusic("00_Default", true, 0);
        }
        else
        {
            clGameRefs.pSoundManager.mStopMusic();
        }
    }

    public void NTF_BTN_GAME_CENTER()
    {
        clGameCenterWrapper.pInstance.mShowLeaderboard();
    }

    public void NTF_BTN_PLAY()
    {
        allowShowNewsfeed = false;
        clGameRefs.pGameManager.mEventMainMenuBtPlay();
    }

    public void NTF_BTN_LIKE()
    {
		if (!VerifyInternetWithFeedbackPopup())
		{
			return;
		}
        clAndroidTools.mCallFacebook();
    }

    public static bool GetIsNewRateSystem()
    {
            return false;
    }

    /// <summary>
    /// Opens a market: store link and then records the rating as done through mSetRate(1); the
    /// game-over screen calls it too, through its rate button.
    /// </summary>
    public static void ExecuteRateApp()
    {
    	Application.OpenURL("market://details?id="+"com.calvora.santagoesskiing");
    	clGameRefs.pProfileManager.mSetRate(1);
    }
    
    public void NTF_BTN_RATE_APP()
    {
        ExecuteRateApp();
    }

    public void NTF_BTN_SHOP()
    {
        // Switches the menu manager to menu index 5; settings uses index 1.
        clGameRefs.pMenuManager.pScript.RequestMenuIndex(5);
    }
    
    public void NTF_BTN_TUTORIAL()
    {
        clGameRefs.pGameManager.mEventBtTutorial();
    }

    protected void mFireParticle(string aParticle, Vector3 aPosition, Transform theParent)
    {
        if (aParticle.Length > 0)
        {
            string particlePath = "Particles/PAR_" + aParticle;
            GameObject particleObject = (GameObject)GameObject.Instantiate(Resources.Load(particlePath));

            if (particleObject != null)
            {
                particleObject.name = aParticle;
                particleObject.transform.parent = theParent;
                particleObject.transform.localPosition = aPosition;
            }
        }
    }

    public void NTF_SUB_MAIN_STATS()
    {
    }

    public void NTF_BTN_SETTINGS()
    {
        clGameRefs.pMenuManager.pScript.RequestMenuIndex(1);
    }
    
	/// <summary>
	/// Shows a localized no-internet error popup and returns false when there is no connection;
	/// VerifyInternetNoPopup makes the same check without the popup.
	/// </summary>
	public static bool VerifyInternetWithFeedbackPopup()
	{
		if (!clAndroidTools.mIsConnected())
		{
			clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(0, clLocStrings.cLST_POPUP_TITLE_ERROR[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_NO_INTERNET[clGameData.pLocalization.pLanguageIdx], 
			clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);
			return false;
		}
		return true;
	}
	
	
		public static bool VerifyInternetNoPopup()
	{
		if (!clAndroidTools.mIsConnected())
		{
			return false;
		}
		return true;
	}
}
