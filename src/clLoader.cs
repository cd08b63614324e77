using UnityEngine;

/*---------------------------------------------------------------------------------------
 *
 * 	Class name:		clLoader
 * 
 *	Description:	Start of the game: creates cameras, playfield, managers
 *                  and menus, loads the profile and the asset cache
 *
---------------------------------------------------------------------------------------*/
public class clLoader : MonoBehaviour 
{
    /// <summary>
    /// One step a frame. Objects created in Create get their Start before Profile runs, and the
    /// cache is built one category a frame.
    /// </summary>
    private enum enPrgCtrl                              { Null, Create, Profile, Cache, SignIn, WaitSignIn, Start };

    private enPrgCtrl                                   pPrgCtrl;

	// -------------------------------------------------------------
	//
	//				 PRIVATE METHODS 
	// 
	// -------------------------------------------------------------
    private GameObject mCreateObject(string aPath, string aName)
    {
        GameObject goObject         = (GameObject)GameObject.Instantiate(Resources.Load(aPath));
        goObject.name               = aName;

        return goObject;
    }

    private GameObject mCreateManager(string aName)
    {
        return mCreateObject(clGameDefs.cPREFAB_MANAGER_PATH + aName, aName);
    }

    /// <summary>
    /// Off Android the locale calls return a message, which matches no code and leaves English.
    /// </summary>
    private void mSetLanguage()
    {
        string lLanguage    = clAndroidTools.mGetAndroidLocaleLanguageCode();
        string lCountry     = clAndroidTools.mGetAndroidLocaleCountryCode();

        clGameData.pLocalization.pLanguage  = lLanguage;
        clGameData.pLocalization.pCountry   = lCountry;

        switch (lLanguage)
        {
            case clGameData.cLANGUAGE_CODE_PORTUGUES:
                // Brazil has its own texts under the same language code.
                clGameData.pLocalization.pLanguageIdx = (lCountry == "BR") ? clGameData.cLANGUAGE_IDX_BR : clGameData.cLANGUAGE_IDX_PT;
                break;
            case clGameData.cLANGUAGE_CODE_SPANISH:
                clGameData.pLocalization.pLanguageIdx = clGameData.cLANGUAGE_IDX_ES;
                break;
            case clGameData.cLANGUAGE_CODE_FRENCH:
                clGameData.pLocalization.pLanguageIdx = clGameData.cLANGUAGE_IDX_FR;
                break;
            case clGameData.cLANGUAGE_CODE_CHINESE:
                clGameData.pLocalization.pLanguageIdx = clGameData.cLANGUAGE_IDX_CN;
                break;
            default:
                clGameData.pLocalization.pLanguageIdx = clGameData.cLANGUAGE_IDX_EN;
                break;
        }
    }

    /// <summary>
    /// Creates every scene object. The cameras come first, since other objects look them up in
    /// their Awake or Start. The menu manager is left for clGameManager to find by name.
    /// </summary>
    private void mCreateScene()
    {
        mCreateObject("MenuCamera", "MenuCamera");
        mCreateObject("MainCamera", "MainCamera");

        GameObject goPlayfield          = mCreateObject(clGameDefs.cPREFAB_PLAYFIELD_PATH, clGameDefs.cPREFAB_PLAYFIELD_NAME);
        clGameRefs.pPlayfield           = goPlayfield.GetComponent<clPlayfield>();

        // clProfileManager, clSoundManager, clGameManager and clIAPManager register themselves.
        mCreateManager(clGameDefs.cPREFAB_MANAGER_PROFILE_NAME);
        mCreateManager(clGameDefs.cPREFAB_MANAGER_SOUND_NAME);
        clGameRefs.pAssetManager        = mCreateManager(clGameDefs.cPREFAB_MANAGER_ASSET_NAME).GetComponent<clAssetManager>();
        clGameRefs.pPatternManager      = mCreateManager(clGameDefs.cPREFAB_MANAGER_PATTERN_NAME).GetComponent<clPatternManager>();

        GameObject goSceneManager       = mCreateManager(clGameDefs.cPREFAB_MANAGER_SCENE_NAME);
        clGameRefs.pSceneManager        = new clGenericHolder<clSceneManager>();
        clGameRefs.pSceneManager.mAssign(ref goSceneManager);

        mCreateManager(clGameDefs.cPREFAB_MANAGER_GAME_NAME);
        clGameRefs.pAdManager           = mCreateManager(clGameDefs.cPREFAB_MANAGER_AD_NAME).GetComponent<clAdManager>();
        mCreateManager(clGameDefs.cPREFAB_MANAGER_IAP_NAME);
        clGameRefs.pNewsManager         = mCreateManager(clGameDefs.cPREFAB_MANAGER_NEWS_NAME).GetComponent<clNewsManager>();

        mCreateObject("MenuManager", "MenuManager");
    }

	// -------------------------------------------------------------
	//
	//				 PUBLIC METHODS 
	// 
	// -------------------------------------------------------------

    // -------------------------------------------------------------
    // Method:	mGameCenterAuthenticateCallback
    //
    // Sign-in has answered, whether it succeeded or not.
    // -------------------------------------------------------------
    public void mGameCenterAuthenticateCallback()
    {
        // Later sign-ins (the leaderboard button) also call here; they change nothing.
        if (pPrgCtrl == enPrgCtrl.WaitSignIn)
        {
            pPrgCtrl = enPrgCtrl.Start;
        }
    }

	// -------------------------------------------------------------
	//
	//				 MONOBEHAVIOR METHODS 
	// 
	// -------------------------------------------------------------
    private void Awake()
    {
        clGameRefs.pLoader = this;

        clGameData.mInitiate();
        mSetLanguage();

        pPrgCtrl = enPrgCtrl.Create;
    }

    private void Update()
    {
        switch (pPrgCtrl)
        {
            case enPrgCtrl.Create:
                mCreateScene();
                pPrgCtrl = enPrgCtrl.Profile;
                break;

            case enPrgCtrl.Profile:
                clGameRefs.pProfileManager.mLoadData();
                pPrgCtrl = enPrgCtrl.Cache;
                break;

            case enPrgCtrl.Cache:
                // mPerformCache returns false once its last step is done.
                if (!clGameRefs.pAssetManager.mPerformCache())
                {
                    pPrgCtrl = enPrgCtrl.SignIn;
                }
                break;

            case enPrgCtrl.SignIn:
                // Sign-in runs on Android only and may answer at once, so the wait is set first.
                // Elsewhere nothing answers and the game starts now.
                if (Application.platform == RuntimePlatform.Android)
                {
                    pPrgCtrl = enPrgCtrl.WaitSignIn;
                }
                else
                {
                    pPrgCtrl = enPrgCtrl.Start;
                }
                clGameCenterWrapper.pInstance.mInitialize();
                break;

            case enPrgCtrl.WaitSignIn:
                break;

            case enPrgCtrl.Start:
                clGameRefs.pGameManager.mStart();
                pPrgCtrl = enPrgCtrl.Null;
                break;
        }
    }
}
