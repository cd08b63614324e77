// The tutorial run on a new profile.
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Searched afresh each time it is read, so it turns null as soon as the overlay object is
    /// gone.
    /// </summary>
    static clTutorial Overlay { get { return Object.FindObjectOfType<clTutorial>(); } }

    [Fact]
    public void TheTutorialRunsOnceAndOnlyATouchOnItsOverlayCounts()
    {
        Game.Boot();
        // A profile fresh from Boot starts with its tutorial flag set.
        Assert.True(clGameRefs.pProfileManager.mGetTutorial());
        Game.Tap("Play");
        GameWait.Until(() => clGameRefs.pEngine != null);
        Assert.Equal(clGameData.enGameMode.Tutorial, clGameData.pGame.pMode);

        // a tap before the overlay shows is not the first touch
        Player.Frames(20);
        Assert.Null(Overlay);
        // This press comes before the overlay exists and must not count as the first touch; the
        // text checked below is still the opening prompt.
        Player.Press(384, 300);
        Player.Frame();
        Player.Release();
        GameWait.Until(() => Overlay != null);
        Player.Frame();
        Assert.Equal("TOUCH TO\nSTEER LEFT", Overlay.pText.text);
        Assert.True(Game.Logged("audio: Tutorial"));
        Player.Frames(2);

        Player.Press(384, 300);
        Player.Frame();
        Player.Release();
        Player.Frames(100);
        Assert.NotNull(Overlay);
        // two seconds after the touch the overlay goes, half a second later the run is Normal
        GameWait.Until(() => Overlay == null, 30);
        // The overlay goes while the mode is still Tutorial, so the switch to Normal comes after
        // it, and finishing the tutorial clears the profile's flag.
        Assert.Equal(clGameData.enGameMode.Tutorial, clGameData.pGame.pMode);
        GameWait.Until(() => clGameData.pGame.pMode == clGameData.enGameMode.Normal, 32);
        Assert.False(clGameRefs.pProfileManager.mGetTutorial());

        // the run goes on in Action, and its game over saves the profile
        GameWait.Until(() => clGameData.pPlayer.pPosition.z != 0);
        float lMeters = clGameData.pProperties.pMeters;
        Player.Frames(3);
        // 3 frames must add 2 meters, the same 2/3 of a meter per frame as a Normal run.
        Assert.Equal(lMeters + 2, clGameData.pProperties.pMeters, 2);
        clGameRefs.pAssetManager.mCreateAsset(clGameDefs.cGAME_ELEMENT_HAZARD, 0);
        // Placing a type-0 hazard on the player forces the game over whose save the restart below
        // relies on.
        clGameRefs.pAssetManager.mSetAssetDefaults(clGameDefs.cGAME_ELEMENT_HAZARD, 0, Game.Find("Player").transform.position);
        GameWait.Until(() => !clGameData.pGame.pRunning, 120);
        Game.NoErrors();

        Game.Restart();
        // After the restart the flag is read back from the saved profile, so Play starts a Normal
        // run with no overlay and no tutorial sound.
        Assert.False(clGameRefs.pProfileManager.mGetTutorial());
        Game.Play();
        Assert.Equal(clGameData.enGameMode.Normal, clGameData.pGame.pMode);
        Assert.Null(Overlay);
        Assert.False(Game.Logged("audio: Tutorial"));
        Game.NoErrors();
    }

    [Fact]
    public void ACrashDuringTheTutorialRemovesItsOverlay()
    {
        // The second argument sets the device language to French before boot, so the overlay reads
        // the French entry of the localized strings.
        Game.Boot(null, () => Device.Language = "fr");
        Game.Tap("Play");
        GameWait.Until(() => Overlay != null);
        Player.Frame();
        Assert.Equal(clLocStrings.cLST_TUTORIAL_TOUCH_STEER_LEFT[clGameData.cLANGUAGE_IDX_FR], Overlay.pText.text);

        GameWait.Until(() => clGameData.pPlayer.pPosition.z != 0);
        clGameRefs.pAssetManager.mCreateAsset(clGameDefs.cGAME_ELEMENT_HAZARD, 0);
        clGameRefs.pAssetManager.mSetAssetDefaults(clGameDefs.cGAME_ELEMENT_HAZARD, 0, Game.Find("Player").transform.position);
        Player.Frames(2);
        Assert.True(Game.Logged("audio: PlayerCrash"));
        Assert.NotNull(Game.Find("Ragdoll"));
        // Within 2 frames the crash plays its sound, brings up the ragdoll and removes the
        // overlay.
        Assert.Null(Overlay);

        // the tutorial was not finished: the next run is a tutorial again
        GameWait.Until(() => !clGameData.pGame.pRunning, 120);
        Game.Restart();
        Assert.True(clGameRefs.pProfileManager.mGetTutorial());
        Game.NoErrors();
    }
}
