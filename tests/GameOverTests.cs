/*
 * Runs makes any run end on demand. It waits until the player has moved, creates pickups and then
 * a hazard through the asset manager at the player's position, and waits for the run to stop and
 * the screen to open. GameOverTests uses it to check the crash and the count-up, the best score
 * and stars kept across a restart, and the third game over with and without a loaded interstitial.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Runs that end for certain: once the player has control, pickups (when asked) and then a hazard are put
// where the player is, through the pool calls the dispenser makes.
public static class Runs
{
    public static int MenuIndex()
    {
        return clGameRefs.pMenuManager.pScript.activeSubMenuIndex;
    }

    public static void Place(int aType, int aID)
    {
        // A z of 0 means the player has not moved off the start. Up to 600 frames are run until it
        // has, so the asset is placed on a moving player.
        for (int i = 0; i < 600 && clGameData.pPlayer.pPosition.z == 0; i++)
        {
            Player.Frame();
        }
        clGameRefs.pAssetManager.mCreateAsset(aType, aID);
        // The asset is set down at the player's own position, and two frames are run for the hit
        // to register.
        clGameRefs.pAssetManager.mSetAssetDefaults(aType, aID, Game.Find("Player").transform.position);
        Player.Frames(2);
    }

    // Picks up aItems pickups (200 each), hits a hazard and runs until the game is over (the profile saved).
    public static void Crash(int aItems)
    {
        GameWait.Until(() => clGameData.pGame.pRunning, 300);
        for (int i = 0; i < aItems; i++)
        {
            Place(clGameDefs.cGAME_ELEMENT_ITEM, 0);
        }
        Place(clGameDefs.cGAME_ELEMENT_HAZARD, 0);
        GameWait.Until(() => !clGameData.pGame.pRunning, 120);
    }

    // Crash, then runs until the game-over screen takes taps.
    public static clSubGameOver ToScreen(int aItems)
    {
        Crash(aItems);
        // The screen object exists before its buttons take taps, so both conditions are waited
        // for, up to 900 frames.
        GameWait.Until(() => Screen() != null && Screen().hasEnabledButton, 900);
        return Screen();
    }

    public static clSubGameOver Screen()
    {
        // Object here resolves to UnityEngine.Object, since System is not imported in this file.
        return Object.FindObjectOfType<clSubGameOver>();
    }

    public static string Text(string aName)
    {
        return Game.Find(aName).GetComponent<TextMesh>().text;
    }
}

public class GameOverTests
{
    [Fact]
    public void ACrashEndsOnTheGameOverScreenCountedUpAndTheBestSurvivesARestart()
    {
        Game.BootPastTutorial();
        Game.Play();
        Runs.Place(clGameDefs.cGAME_ELEMENT_ITEM, 0);
        Runs.Place(clGameDefs.cGAME_ELEMENT_HAZARD, 0);

        Assert.True(Game.Logged("audio: PlayerCrash"));
        Assert.False(Game.Find("Player").transform.Find("Mesh").gameObject.activeSelf);
        Assert.NotNull(Game.Find("Ragdoll"));
        GameWait.Until(() => !clGameData.pGame.pRunning, 120);
        Assert.Equal(0.0f, clGameData.pGame.pSpeed);
        int lScore = clGameData.pProperties.pPoints;
        Assert.True(lScore > 200, "the pickup's 200 and the distance: " + lScore);
        Assert.True(Game.Logged("PlayGames: score " + lScore + " for YOUR_ANDROID_LEADERBOARD_ID kept"));

        GameWait.Until(() => Runs.Screen() != null, 300);
        List<string> lScores = new List<string>();
        // ScoreValue is sampled every frame until state 40. At least one sample between 0 and the
        // final score shows the total was counted up rather than set at once.
        GameWait.Until(() => { lScores.Add(Runs.Text("ScoreValue")); return Runs.Screen().currentState == 40; }, 300);
        Assert.Contains(lScores, s => s != "0" && s != clAuxFunctions.mFormatValue(lScore));
        // Sub-menu 2 is the game-over screen the interstitial tests also wait for.
        Assert.Equal(2, Runs.MenuIndex());
        Assert.Equal(clAuxFunctions.mFormatValue(lScore), Runs.Text("ScoreValue"));
        Assert.Equal(clAuxFunctions.mFormatValue(lScore), Runs.Text("BestValue"));
        // One pickup at 200 gives 200 stars.
        Assert.Equal(clAuxFunctions.mFormatValue(200), Runs.Text("StarsValue"));
        Game.NoErrors();

        Game.Restart();
        Assert.Equal(lScore, clGameRefs.pProfileManager.mGetScoreBest());
        Assert.Equal(200, clGameRefs.pProfileManager.mGetShopTokens());
        Game.Play();
        Runs.Crash(2);
        GameWait.Until(() => Runs.Screen() != null, 300);
        // After one frame on the screen, the first BestValue sample must still hold the old best
        // and the last one the new points, with the high-score sound logged.
        Player.Frame();
        List<string> lBest = new List<string>();
        GameWait.Until(() => { lBest.Add(Runs.Text("BestValue")); return Runs.Screen().currentState == 40; }, 300);
        Assert.Equal(clAuxFunctions.mFormatValue(lScore), lBest[0]);
        Assert.Equal(clAuxFunctions.mFormatValue(clGameData.pProperties.pPoints), lBest[lBest.Count - 1]);
        Assert.True(Game.Logged("audio: Highscore"));
        Game.NoErrors();
    }

    // Two game overs through Try again, then the third run: the game is over, the screen not yet up.
    static void ToThirdGameOver()
    {
        Game.BootPastTutorial();
        Game.Play();
        Runs.ToScreen(0);
        Game.Tap("TryAgain");
        Runs.ToScreen(0);
        Game.Tap("TryAgain");
        Runs.Crash(0);
    }

    [Fact]
    public void TheThirdGameOverShowsAnInterstitialAndTheScreenOpensWhenItCloses()
    {
        ToThirdGameOver();

        // The ad is shown within 60 frames while the screen stays closed, and the screen opens
        // within 10 frames of the ad closing. Over all three runs the ad must have loaded only
        // once.
        GameWait.Until(() => Game.Logged("Appodeal: interstitial shown"), 60);
        Assert.NotEqual(2, Runs.MenuIndex());
        GameWait.Until(() => Runs.MenuIndex() == 2, 10);
        Assert.True(Game.Logged("Appodeal: interstitial closed"));
        Assert.Single(Player.Log.FindAll(l => l == "Appodeal: interstitial loaded"));
        Game.NoErrors();
    }

    [Fact]
    public void WithoutTheAdTheWaitingPopupShowsFrom2sAndTheScreenOpensAt8s()
    {
        ToThirdGameOver();
        // The ad loads, then the connection drops: from here the game never finds it loaded.
        Player.Frame();
        Assert.True(Game.Logged("Appodeal: interstitial loaded"));
        Device.Connected = false;

        // Counting the frame above, 111 frames (1.85 s) show no popup and 131 (about 2.18 s) do,
        // bracketing 2 s. Then 466 frames (7.77 s) still have no screen and 486 (8.1 s) do,
        // bracketing 8 s.
        Player.Frames(110);
        Assert.Null(Game.Find("PopupWaiting"));
        Player.Frames(20);
        Assert.NotNull(Game.Find("PopupWaiting"));
        Player.Frames(335);
        Assert.NotEqual(2, Runs.MenuIndex());
        Player.Frames(20);
        Assert.Equal(2, Runs.MenuIndex());
        Assert.Null(Game.Find("PopupWaiting"));
        Assert.False(Game.Logged("Appodeal: interstitial shown"));
        Game.NoErrors();
    }
}
