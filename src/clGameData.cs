/*
 * Holds the state of the current round in static fields that clEngine and clGameManager read and
 * write directly. These cover score properties, game mode, the running flag and speed, the chosen
 * player and localization. mReset swaps in fresh per-round structs between rounds and takes the
 * player ID from the profile manager. mInitiate only selects the English language index. Because
 * the structs are value types held in static fields, callers change members in place through the
 * field, as in clGameData.pProperties.pTokens += 200.
 */
using UnityEngine;

/*---------------------------------------------------------------------------------------
 *
 * 	Class name:		clGameData
 * 
 *	Description:	Game data and parameters
 *
---------------------------------------------------------------------------------------*/
public class clGameData
{
    /// <summary>
    /// clEngine.Start treats only Normal as a plain round, so Null takes the tutorial path.
    /// </summary>
    public enum enGameMode                      { Null, Tutorial, Normal };
    public struct stLocalization
    {
        public string pCountry;
        public string pLanguage;
        public int pLanguageIdx;
    }
    public struct stProperties
    {
        /// <summary>
        /// Rebuilt by clEngine each Action frame as the counter's whole part plus tokens.
        /// </summary>
        public int pPoints;
        public int pTokens;

        /// <summary>
        /// Advanced by clEngine at the game speed; pCounter below grows at half that rate.
        /// </summary>
        public float pMeters;
        public float pCounter;    
        public float pAngle;                                    
    }
    public struct stGame
    {
        public enGameMode pMode; 
        /// <summary>
        /// True from clGameManager.mPlayGame until game over; mShowGameResults only acts once it is
        /// false.
        /// </summary>
        public bool pRunning;
        public bool pActive;
        public bool pRated;
        /// <summary>
        /// Separate from the static pPaused that clGameManager.Update checks.
        /// </summary>
        public bool pPaused;
        /// <summary>
        /// Written each frame by clEngine's speed ramps.
        /// </summary>
        public float pSpeed;
    }
    public struct stPlayer
    {
        public int pID;
        public int pTrackIdx;
        public Vector3 pPosition;
    }


    // -------------------------------------------------------------
    //          PUBLIC
    // -------------------------------------------------------------
    public static bool                          pPaused = false;
    public static int                           pPatternIdx = 0;
    public static stProperties                  pProperties = new stProperties();
    public static stGame                        pGame = new stGame();
    public static stPlayer                      pPlayer = new stPlayer();
    public static stLocalization                pLocalization = new stLocalization();

    // -------------------------------------------------------------
    //          CONST
    // -------------------------------------------------------------
    public static int   cLANGUAGE_LAST_IDX      = 5;
    /// <summary>
    /// Language indexes run from 0 to 5; cLANGUAGE_LAST_IDX, a static field rather than a const,
    /// equals the last of them.
    /// </summary>
    public const int    cLANGUAGE_IDX_EN = 0;
    public const int    cLANGUAGE_IDX_PT = 1;
    public const int    cLANGUAGE_IDX_BR = 2;
    public const int    cLANGUAGE_IDX_ES = 3;
    public const int    cLANGUAGE_IDX_FR = 4;
    public const int    cLANGUAGE_IDX_CN = 5;

    public const string cLANGUAGE_CODE_ENGLISH      = "en";
    public const string cLANGUAGE_CODE_PORTUGUES    = "pt";
    public const string cLANGUAGE_CODE_SPANISH      = "es";
    public const string cLANGUAGE_CODE_FRENCH       = "fr";
    public const string cLANGUAGE_CODE_CHINESE      = "zh";

  
    public static void mReset()
    {
        // Leaves pPatternIdx and pLocalization as they were.
        pPaused = false;
        pProperties = new stProperties();
        // Rebuilding the structs zeroes points, tokens, meters and flags, and pMode returns to
        // Null, so callers set the mode again afterwards, as mPlayGame does.
        pGame = new stGame();
        pGame.pSpeed = 0.0f;
        pPlayer = new stPlayer();
        pPlayer.pTrackIdx = 0;
        // Needs clGameRefs.pProfileManager to be assigned, because the player ID comes from its
        // shop index.
        pPlayer.pID = clGameRefs.pProfileManager.mGetShopIndex();
    }

    public static void mInitiate()
    {
        // Only the language index is set; the country and language strings are not touched.
        pLocalization.pLanguageIdx = cLANGUAGE_IDX_EN;
    }

}
