/*
 * Boots the game to the main menu and taps its buttons by name, judging each tap by the player
 * log, the sound manager's audio sources, the menu manager's submenu index and the lines on
 * screen. The sound test depends on its order: off, on, off, then a whole run. The screen test
 * boots again before each button.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The main menu's buttons, tapped as a player would.
public class MainMenuTests
{
    /// <summary>
    /// True when any audio source on the sound manager object is playing; with no source attached
    /// it returns false.
    /// </summary>
    static bool Playing()
    {
        return Game.Find("SoundManager").GetComponents<AudioSource>().Any(s => s.isPlaying);
    }

    [Fact]
    public void TheSoundButtonTurnsSoundAndMusicOffAndOnAgain()
    {
        Game.Boot();
        Player.Log.Clear();

        // The first tap after the log is cleared switches sound off, so the log must stay empty
        // and the tap's own click is not heard either.
        Game.Tap("Sound");
        Assert.Empty(Player.Log);
        Game.Tap("Sound");
        Assert.Equal(new[] { "audio: ClickTap", "audio: 00_Default" }, Player.Log);
        Assert.True(Playing());

        // Off again: the music stops and the run that follows is silent.
        Game.Tap("Sound");
        Assert.False(Playing());
        Game.Play();
        Assert.NotNull(Game.Find("Player"));
        // Only the click and the default music, logged while sound was briefly on, may appear
        // among the audio lines.
        Assert.DoesNotContain(Player.Log, l => l.StartsWith("audio:") && l != "audio: ClickTap" && l != "audio: 00_Default");
        Game.NoErrors();
    }

    [Fact]
    public void LikeOfflineShowsTheNoInternetPopupAndOnlineOpensTheFacebookPage()
    {
        Game.Boot();
        Device.Connected = false;

        Game.Tap("Like");
        Assert.Equal(clLocStrings.cLST_POPUP_MSG_NO_INTERNET[0], Game.Find("PopupOK").transform.Find("Message").GetComponent<TextMesh>().text);
        Game.Tap("OK");
        Player.Frame();
        Assert.Null(Game.Find("PopupOK"));
        Assert.False(Game.Logged("Android: Facebook page opened"));

        Device.Connected = true;
        Game.Tap("Like");
        Assert.True(Game.Logged("Android: Facebook page opened"));
        Assert.Null(Game.Find("PopupOK"));
        Game.NoErrors();
    }

    [Fact]
    public void TutorialShopAndSettingsOpenTheirScreens()
    {
        foreach ((string lButton, int lIndex) in new[] { ("Tutorial", 3), ("Shop", 5), ("Settings", 1) })
        {
            // Booting again for each button keeps one screen's state from reaching the next.
            Game.Boot();
            Game.Tap(lButton);
            Player.Frames(60);

            Assert.Equal(lIndex, clGameRefs.pMenuManager.pScript.activeSubMenuIndex);
            Assert.True(clGameRefs.pMenuManager.pScript.IsMenuIdle());
            Assert.Contains(Player.ScreenLines(), l => l.StartsWith("Title ") && l.EndsWith("\"" + lButton + "\""));
            Assert.Null(Game.Find("Play"));
            Game.NoErrors();
        }
    }
}
