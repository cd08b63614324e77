/*
 * Boots to the main menu and checks that it is idle on submenu 0 with all eight buttons present,
 * the screen fader gone, the jingle played and the ad banner shown.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheLoaderBringsUpTheMainMenu()
    {
        Game.Boot();

        Assert.Equal(0, clGameRefs.pMenuManager.pScript.activeSubMenuIndex);
        Assert.True(clGameRefs.pMenuManager.pScript.IsMenuIdle());
        foreach (string lButton in new[] { "Play", "Settings", "Tutorial", "Shop", "Sound", "Rate", "Like", "Leaderboard" })
        {
            Assert.NotNull(Game.Find(lButton));
        }
        Assert.Null(Game.Find("ScreenFader_Effect"));
        Assert.True(Game.Logged("audio: Jingle"));
        Assert.True(Game.Logged("Appodeal: banner shown at the bottom"));
        Game.NoErrors();
    }
}
