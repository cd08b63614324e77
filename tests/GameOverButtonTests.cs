/*
 * Each test boots past the tutorial, plays one run to the game-over screen through Runs.ToScreen,
 * taps one of its buttons and checks what follows. Depending on the button, that is a new run,
 * another menu, stars paid and kept across Game.Restart, a popup, or Android calls in the log. The
 * pickup count passed to BootToScreen sets the stars earned, at 200 each.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class GameOverButtonTests
{
    // A player past the tutorial on the game-over screen of a run that picked up aItems pickups.
    static clSubGameOver BootToScreen(int aItems)
    {
        Game.BootPastTutorial();
        Game.Play();
        return Runs.ToScreen(aItems);
    }

    [Fact]
    public void TryAgainJumpsToTheTotalsAndStartsANewRun()
    {
        clSubGameOver lScreen = BootToScreen(1);
        GameObject lEngine = Game.Find("Engine");
        GameObject lHUD = clGameRefs.pHUD.pObject;
        string lScore = clAuxFunctions.mFormatValue(clGameData.pProperties.pPoints);
        // When the screen first takes taps, the shown score must still differ from the final
        // points.
        Assert.NotEqual(lScore, Runs.Text("ScoreValue"));

        // Try again is expected to jump the count straight to the final score before it starts a
        // new run.
        Game.Tap("TryAgain");
        Assert.Equal(lScore, Runs.Text("ScoreValue"));
        GameWait.Until(() => clGameData.pGame.pRunning, 120);
        // Unity's == null is true for destroyed objects, so the old run's screen, engine and HUD
        // must all be gone, with no sub-menu active (-1).
        Assert.True(lScreen == null && lEngine == null && lHUD == null);
        Assert.Equal(-1, Runs.MenuIndex());
        Assert.Equal(0, clGameData.pProperties.pPoints);
        Assert.Equal(clGameData.enGameMode.Normal, clGameData.pGame.pMode);
        GameWait.Until(() => clGameData.pProperties.pPoints > 0, 180);
        Assert.NotNull(Game.Find("Player"));
        Game.NoErrors();
    }

    [Fact]
    public void MainMenuAndShopResetTheRunAndOpenTheirScreens()
    {
        BootToScreen(0);
        GameObject lEngine = Game.Find("Engine");

        Game.Tap("Menu");
        // Going back to the main menu (index 0) must tear down the engine and HUD. By then the
        // jingle is expected twice in the log.
        GameWait.Until(() => Runs.MenuIndex() == 0 && clGameRefs.pMenuManager.pScript.IsMenuIdle(), 300);
        Assert.True(lEngine == null && clGameRefs.pEngine == null && clGameRefs.pHUD == null);
        Assert.Equal(2, Player.Log.FindAll(l => l == "audio: Jingle").Count);
        Game.Play();
        Runs.ToScreen(0);
        Game.Tap("Shop");
        // Shop opens sub-menu 5 and must leave no engine behind.
        GameWait.Until(() => Runs.MenuIndex() == 5, 300);
        Assert.Null(clGameRefs.pEngine);
        Game.NoErrors();
    }

    [Fact]
    public void AGiftPaysTheTurnsStarsOnceItsTimeHasComeAndItsOkOffersTheUnlock()
    {
        BootToScreen(1);
        Assert.Null(Game.Find("Gift"));
        Game.Tap("Menu");
        // 18,000 frames is 300 s at the 1/60 s step, the time the gift is expected to need before
        // it shows.
        Player.Frames(300 * 60);
        Game.Play();
        Runs.ToScreen(0);
        Assert.Null(Game.Find("Unlock"));

        Game.Tap("Gift");
        Assert.NotNull(Game.Find("PopupEarnedStars"));
        // 230 is the first run's 200 for its pickup plus what the gift pays.
        Assert.Equal(230, clGameRefs.pProfileManager.mGetShopTokens());
        Assert.Equal(clAuxFunctions.mFormatValue(230), Runs.Text("StarsValue"));
        Game.Tap("OK");
        Assert.Null(Game.Find("PopupEarnedStars"));
        Assert.NotNull(Game.Find("Unlock"));
        Game.Tap("TryAgain");
        Runs.ToScreen(0);
        Assert.Null(Game.Find("Gift"));
        Game.NoErrors();

        // The stars must survive a restart on the same data folder.
        Game.Restart();
        Assert.Equal(230, clGameRefs.pProfileManager.mGetShopTokens());
    }

    [Fact]
    public void AFinishedVideoPays50AndUnlockTrades100StarsForAProductLeft()
    {
        BootToScreen(1);
        Assert.Null(Game.Find("Unlock"));
        // the rewarded video is loaded from the start, and its button plays it to the end
        Game.Tap("FreeCoins");
        Assert.True(Game.Logged("Appodeal: rewarded video shown"));
        Player.Frame();
        // 200 from the pickup plus 50 for the video gives 250. Unlock then takes 100, leaving 150,
        // and must pick a product other than index 0.
        Assert.Equal(250, clGameRefs.pProfileManager.mGetShopTokens());
        Game.Tap("OK");

        Game.Tap("Unlock");
        int lProduct = clGameRefs.pProfileManager.mGetShopIndex();
        Assert.NotEqual(0, lProduct);
        Assert.True(clGameRefs.pProfileManager.mGetShopData().pProduct[lProduct]);
        Assert.Equal(150, clGameRefs.pProfileManager.mGetShopTokens());
        Assert.NotNull(Game.Find("PopupUnlock"));
        // The unlock popup hides the score until OK is tapped.
        Assert.Null(Game.Find("ScoreValue"));
        Game.Tap("OK");
        Assert.NotNull(Game.Find("ScoreValue"));
        Game.NoErrors();

        Game.Restart();
        Assert.Equal(150, clGameRefs.pProfileManager.mGetShopTokens());
        Assert.Equal(lProduct, clGameRefs.pProfileManager.mGetShopIndex());
    }

    [Fact]
    public void LikeOfflineShowsOnlyTheNoInternetPopup()
    {
        BootToScreen(0);
        // Going offline after the screen is up makes Like show the popup instead of opening the
        // page.
        Device.Connected = false;

        Game.Tap("Like");
        Assert.Equal("no internet?", Runs.Text("Message"));
        Assert.False(Game.Logged("Android: Facebook page opened"));
        Game.Tap("OK");
        Device.Connected = true;
        Game.Tap("Like");
        Assert.True(Game.Logged("Android: Facebook page opened"));
        Game.NoErrors();
    }

    [Fact]
    public void ShareSendsTheScoreWithTheProductName()
    {
        BootToScreen(1);
        // Sharing waits for the screen's state 40, the same state the count-up tests end on. The
        // text must carry the ScoreValue shown then and the product name.
        GameWait.Until(() => Runs.Screen().currentState == 40, 300);

        Game.Tap("Share");
        string lText = "android.intent.extra.TEXT=Hi! I've scored " + Runs.Text("ScoreValue") + " on " + Application.productName + "!";
        Assert.Contains(Player.Log, l => l.StartsWith("Android: startActivity Intent { act=android.intent.action.SEND typ=text/plain") && l.Contains(lText));
        Game.NoErrors();
    }
}
