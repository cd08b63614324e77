/*---------------------------------------------------------------------------------------
 * 
 * 	Class name:		clGameDefs
 * 
 *	Description:	Definitions and constants for game_
 * 
---------------------------------------------------------------------------------------*/
public class clGameDefs	
{
    //---------------------------------------------------
    // GENERAL
    //---------------------------------------------------
    public const int            cAPP_ID                                     = 32;
    public const string         cVERSION                                    = "1.0.5";
    public const string         cAPP_NAME                                   = "Santa Goes Skiing";
    public const string         cAPP_COPYRIGHT                              = "copyright (c) 2017 calvora (v1.0.5)";

    /// <summary>
    /// Virtual layout size in pixels, a portrait area 768 wide by 1024 high.
    /// </summary>
    public const int            cSCREEN_VIRTUAL_WIDTH                       = 768;
    public const int            cSCREEN_VIRTUAL_HEIGHT                      = 1024;
    public const float          cASPECT_RATIO                               = 0.7496617f;
    public const int            cTARGET_FRAME_RATE                          = 60;

    /// <summary>
    /// clEngine eases the speed from zero to this value over one second after play starts; at this
    /// speed a round gains 40 meters and 20 counter points each second.
    /// </summary>
    public const float          cGAME_SPEED_DEFAULT                         = 40f;
    /// <summary>
    /// Z positions for entering and leaving elements, 125 units apart.
    /// </summary>
    public const float          cELEMENT_ENTER_POSITION_Z                   = 70f;
    public const float          cELEMENT_EXIT_POSITION_Z                    = -55f;

    public const int            cNUMBER_PRODUCTS                            = 25;

    public const string         cCALVORA_TWITTER_PAGE                      = "https://twitter.com/calvora";
    public const string         cRATE_APP_URL_IOS                           = "https://itunes.apple.com/app/idYOUR_APP_ID";
    public const string         cRATE_APP_URL_ADR                           = "market://details?id=YOUR_APP_PACKAGE_ID";


    //---------------------------------------------------
    // ELEMENTS 
    //---------------------------------------------------
    public const int            cGAME_ELEMENT_NULL                          = -1;
    public const int            cGAME_ELEMENT_PLAYER                        = 0;
    public const int            cGAME_ELEMENT_PLATFORM                      = 1;
    public const int            cGAME_ELEMENT_ITEM                          = 2;
    public const int            cGAME_ELEMENT_BARRIER                       = 3;
    public const int            cGAME_ELEMENT_HAZARD                        = 4;
    public const int            cGAME_ELEMENT_ENEMY                         = 5;
    public const int            cGAME_ELEMENT_PROP                          = 6;
    public const int            cGAME_ELEMENT_NODE                          = 7;

    public const int            cGAME_ELEMENT_PROJECTILE                    = 100;
    public const int            cGAME_ELEMENT_PARTICLE                      = 101;

    public const int            cTYPE_PATTERN_NORMAL                        = 0;

    /// <summary>
    /// Tag strings must match tags defined in the Unity project; MainCamera is Unity's built-in tag
    /// that Camera.main looks up.
    /// </summary>
    public const string         cTAG_PLAYER                                 = "Player";
    public const string         cTAG_PLATFORM                               = "Platform";
    public const string         cTAG_ITEM                                   = "Item";
    public const string         cTAG_BARRIER                                = "Barrier";
    public const string         cTAG_HAZARD                                 = "Hazard";
    public const string         cTAG_ENEMY                                  = "Enemy";
    public const string         cTAG_PROP                                   = "Prop";
    public const string         cTAG_POINT                                  = "Point";
    public const string         cTAG_FINISHLINE                             = "FinishLine";
    public const string         cTAG_PROJECTILE                             = "Projectile";
    public const string         cTAG_CAMERA                                 = "MainCamera";

    //---------------------------------------------------
    // PREFABS
    //---------------------------------------------------
    public const string         cLAYERMASK_GROUND                           = "Ground";
    public const string         cLAYERMASK_SOLID                            = "Solid";

    public const string         cPREFAB_PLAYFIELD_PATH                      = "Playfield";
    public const string         cPREFAB_PLAYFIELD_NAME                      = "Playfield";

    /// <summary>
    /// Resource paths are relative to a Resources folder and carry no file extension, as
    /// Resources.Load expects.
    /// </summary>
    public const string         cPREFAB_MENU_MAIN                           = "Menus/MenuMain";
    /// <summary>
    /// clEngine.mCreateTutorial builds its path by replacing MenuPaused in this value, so changing
    /// it moves the tutorial prefab path too.
    /// </summary>
    public const string         cPREFAB_MENU_PAUSED                         = "Menus/MenuPaused";

    /// <summary>
    /// Folder prefixes end with a slash so a name can be appended directly:
    /// cPREFAB_GAME_PLAYERS_PATH plus cPREFAB_PLAYER_NAME gives Game/Players/Player, the path
    /// clEngine loads as a literal.
    /// </summary>
    public const string         cPREFAB_MANAGER_PATH                        = "Managers/";
    public const string         cPREFAB_GAME_PATH                           = "Game/";
    public const string         cPREFAB_GAME_PLAYERS_PATH                   = "Game/Players/";
    public const string         cPREFAB_SHOP_PLAYERS_PATH                   = "Game/Shop/";

    public const string         cPREFAB_THEMES_TOWER_PATH                   = "Menus/SubMenus/";
    

    /// <summary>
    /// Object names to append to the folder prefixes; clGameManager and clEngine use some of the
    /// same strings as literals, such as Engine, HUD and Dispenser.
    /// </summary>
    public const string         cPREFAB_MANAGER_PROFILE_NAME                    = "ProfileManager";
    public const string         cPREFAB_MANAGER_ASSET_NAME                      = "AssetManager";
    public const string         cPREFAB_MANAGER_PATTERN_NAME                    = "PatternManager";
    public const string         cPREFAB_MANAGER_SCENE_NAME                      = "SceneManager";
    public const string         cPREFAB_MANAGER_GAME_NAME                       = "GameManager";
    public const string         cPREFAB_MANAGER_SOUND_NAME                      = "SoundManager";
    public const string         cPREFAB_MANAGER_AD_NAME                         = "AdManager";
    public const string         cPREFAB_MANAGER_IAP_NAME                        = "IAPManager";
    public const string         cPREFAB_MANAGER_NEWS_NAME                       = "NewsManager";
    public const string         cPREFAB_HUD_NAME                                = "HUD";
    public const string         cPREFAB_ENGINE_NAME                             = "Engine";
    /// <summary>
    /// clEngine.mCreateRagdoll replaces Player in this value with Ragdoll, so renaming it changes
    /// the ragdoll path as well.
    /// </summary>
    public const string         cPREFAB_PLAYER_NAME                             = "Player";
    public const string         cPREFAB_DISPENSER_NAME                          = "Dispenser";
    public const string         cPREFAB_TUTORIAL_NAME                           = "Tutorial";


    //---------------------------------------------------
    // SOUND
    //---------------------------------------------------
    public const int            cMUSIC_DEFAULT                              = 0;
    public const int            cMUSIC_GAME                                 = 1;

    public const string         cMUSIC_NAME_DEFAULT                         = "00_Default";
    public const string         cMUSIC_NAME_GAME                            = "01_Game";

    /// <summary>
    /// Sound IDs passed to clSoundManager.mPlaySound, numbered 0 to 17 with no gaps. The shown code
    /// plays 13 when an item is grabbed, 4 for a single token and 17 when the main menu opens.
    /// </summary>
    public const int            cSOUND_CLICK_TAP                            = 0;
    public const int            cSOUND_PLAYER_HURT                          = 1;
    public const int            cSOUND_WHOOSH                               = 2;
    public const int            cSOUND_UNLOCK_CHAR                          = 3;
    public const int            cSOUND_TOKEN                                = 4;
    public const int            cSOUND_PLAYER_CRASH                         = 5;
    public const int            cSOUND_OPEN_DOOR                            = 6;
    public const int            cSOUND_PLAYER_LANDING                       = 7;
    public const int            cSOUND_PLAYER_SLIDE_MAIN                    = 8;
    public const int            cSOUND_PLAYER_SLIDE_TURN_1                  = 9;
    public const int            cSOUND_PLAYER_SLIDE_TURN_2                  = 10;
    public const int            cSOUND_PLAYER_SLIDE_TURN_3                  = 11;
    public const int            cSOUND_RAGDOLL_GROUND                       = 12;
    public const int            cSOUND_GRAB_TOKEN                           = 13;
    public const int            cSOUND_POINTS                               = 14;
    public const int            cSOUND_HIGHSCORE                            = 15;
    public const int            cSOUND_TUTORIAL                             = 16;
    public const int            cSOUND_JINGLE                               = 17;


    //---------------------------------------------------
    // RESOURCES
    //---------------------------------------------------
    public const string         cPREFAB_PARTICLE_PATH                       = "Particles/PAR_";

    public const string         cPARTICLE_NULL                              = "";
    public const string         cPARTICLE_PLAYER_EXPLODE                    = "BallExplodeDefault";
    public const string         cPARTICLE_MENU_REWARD_COLLECT               = "MenuRewardCollect";
    public const string         cPARTICLE_COLLECT_GEM                       = "CollectGem";

    /// <summary>
    /// Bundles an element's ID, name and resource path in one value.
    /// </summary>
    public struct stElementDef
    {
        public int pID;
        public string pName;
        public string pAssetPath;

        /// <summary>
        /// Assigns every field from the matching argument.
        /// </summary>
        public stElementDef(int aID, string aName, string aAssetPath)
        {
            pID = aID;
            pName = aName;
            pAssetPath = aAssetPath;
        }
    }
}
