/*
 * Wraps Google Play Games sign-in, leaderboard display and score reporting behind a lazily created
 * singleton. On any platform other than Android, every method does nothing and
 * mIsUserAuthenticated returns false. mInitialize activates the Play Games platform and starts
 * sign-in. The sign-in callback stores the result in the static isGooglePlaySignedIn, then either
 * shows a leaderboard requested before sign-in finished or notifies clGameRefs.pLoader.
 * googlePlayActionRequestType carries that pending request across the asynchronous sign-in.
 */
using System;
using UnityEngine;
using GooglePlayGames;

/*--------------------------------------------------------------------------*/
public class clGameCenterWrapper : System.Object
{
    private static string cANDROID_LEADERBOARD_ID = "YOUR_ANDROID_LEADERBOARD_ID";
    private static string cIOS_LEADERBOARD_ID = "YOUR_IOS_LEADERBOARD_ID";

    // Singleton instance
    private static clGameCenterWrapper instance = null;

    private const bool cENABLED = true;
    private static bool isGooglePlaySignedIn = false;

    private const int GOOGLE_ACTION_NONE = -1;
    private const int GOOGLE_ACTION_LEADERBOARD_SHOW = 0;
    private const int GOOGLE_ACTION_LEADERBOARD_POST_SCORE = 1;
    /// <summary>
    /// Holds the action to run once sign-in succeeds; it is reset to GOOGLE_ACTION_NONE after every
    /// sign-in result.
    /// </summary>
    private int googlePlayActionRequestType = GOOGLE_ACTION_NONE;

    //---
    public static clGameCenterWrapper pInstance
    {
        get 
        { 
            // Create the instance on first use
            if (instance == null)
            {
                instance = new clGameCenterWrapper();
            }
            return instance; 
        }
    }

    //---
    public void mInitialize()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
            GooglePlayGames.PlayGamesPlatform.Activate();
            GooglePlaySignIn();
        }
    }

    //---
    public bool mIsUserAuthenticated()
    {
        bool lRet = false;

        if (Application.platform == RuntimePlatform.Android)
        {
            lRet = isGooglePlaySignedIn;
        }

        return lRet;
    }

    //---
    public void mShowLeaderboard()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            GoogleShowLeaderboard();
        }
    }

    //---
    public void mReportScore(long aScore, string aLeaderBoardName)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (isGooglePlaySignedIn)
            {
                // A score is sent only after a successful sign-in; otherwise the call is dropped
                // and not retried.
                Social.ReportScore(aScore, cANDROID_LEADERBOARD_ID, (bool success) => { });
            }
        }
    }

    //---
    private void GooglePlaySignIn()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                isGooglePlaySignedIn = success;

                if (success)
                {
                    // When a leaderboard request started this sign-in, the leaderboard opens and
                    // the loader is not notified.
                    if (googlePlayActionRequestType == GOOGLE_ACTION_LEADERBOARD_SHOW)
                    {
                        GoogleShowLeaderboard();
                    }
                    else
                    {
                        if (clGameRefs.pLoader != null)
                        {
                            clGameRefs.pLoader.mGameCenterAuthenticateCallback();
                        }
                    }

                }
                else
                {
                    // A failed sign-in always notifies the loader, even when a leaderboard was
                    // requested.
                    if (clGameRefs.pLoader != null)
                    {
                        clGameRefs.pLoader.mGameCenterAuthenticateCallback();
                    }
                }

                googlePlayActionRequestType = GOOGLE_ACTION_NONE;
            });
        }
    }

    //---
    private void GoogleShowLeaderboard()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!isGooglePlaySignedIn)
            {
                // Not signed in yet: remember the request and sign in; the sign-in callback calls
                // this method again, which then takes the else branch.
                googlePlayActionRequestType = GOOGLE_ACTION_LEADERBOARD_SHOW;
                GooglePlaySignIn();
            }
            else
            {
                ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(cANDROID_LEADERBOARD_ID);
            }
        }
    }
}
