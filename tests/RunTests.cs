// A run from the main menu, steering and pickups.
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class RunTests
{
    /// <summary>
    /// Looked up by name on every use, so it follows whichever object is named Player at that
    /// moment.
    /// </summary>
    static Transform PlayerT { get { return Game.Find("Player").transform; } }

    static GameObject[] Active(string aFolder)
    {
        // GetComponentsInChildren skips inactive objects by default and also returns the folder
        // itself and deeper descendants; the filter keeps only the folder's active direct
        // children.
        return Game.Find("Playfield").transform.Find(aFolder).GetComponentsInChildren<Transform>()
            .Select(t => t.gameObject).Where(g => g.name != aFolder && g.transform.parent.name == aFolder).ToArray();
    }

    // A profile past its tutorial, then Play on the main menu.
    static void PlayNormal()
    {
        Game.BootPastTutorial();
        Game.Tap("Play");
    }

    [Fact]
    public void PlayStartsARunWithPointsAndHudRising()
    {
        PlayNormal();
        Player.Frames(180);

        Assert.Equal(-1, clGameRefs.pMenuManager.pScript.activeSubMenuIndex);
        Assert.Null(Game.Find("Play"));
        Assert.Equal(clGameData.enGameMode.Normal, clGameData.pGame.pMode);
        Assert.Null(Object.FindObjectOfType<clTutorial>());
        Assert.True(Game.Logged("audio: OpenDoor") && Game.Logged("audio: Whoosh"));
        Assert.True(Game.Find("Trail").activeSelf);
        Assert.Equal(clGameDefs.cGAME_SPEED_DEFAULT, clGameData.pGame.pSpeed);
        clHUD lHUD = clGameRefs.pHUD.pScript;
        Assert.Equal(4.44f, lHUD.pPoints.pTransform.position.y, 3);

        int lPoints = clGameData.pProperties.pPoints;
        float lMeters = clGameData.pProperties.pMeters;
        Player.Frames(30);
        // Worked pace: 30 frames give 10 points and 20 meters, which is 2/3 of a meter per frame,
        // the same rate the tutorial test sees over 3 frames.
        Assert.Equal(lPoints + 10, clGameData.pProperties.pPoints);
        Assert.Equal(lMeters + 20, clGameData.pProperties.pMeters, 2);
        // N0 formats with group separators and no decimals, so 12345 points would read 12,345 in
        // an English culture.
        Assert.Equal(clGameData.pProperties.pPoints.ToString("N0"), lHUD.pPoints.pValue.text);
        Assert.Equal("0", lHUD.pTokens.pValue.text);
        // the dispenser places hazards at z 70 from the pool (each side at least every 0.5 s)
        Assert.Contains(Active("Hazards"), g => g.transform.position.z > 50);
        Game.NoErrors();
    }

    [Fact]
    public void OnAScreenNarrowerThan16By9TheHudTakesThe16By9Places()
    {
        // A 720 by 1440 screen has a width-to-height ratio of 0.5, below 9/16 = 0.5625, and the
        // HUD must still land on its 16:9 positions.
        Game.BootPastTutorial(() => { Screen.width = 720; Screen.height = 1440; });
        Game.Play();

        Assert.Equal(-2.55f, clGameRefs.pHUD.pScript.pPoints.pTransform.position.x, 3);
        Assert.Equal(2.12f, clGameRefs.pHUD.pScript.pTokens.pTransform.position.x, 3);
        Game.NoErrors();
    }

    [Fact]
    public void ElementsScrollAtTheGameSpeedAndAreReusedOncePastTheEnd()
    {
        PlayNormal();
        Player.Frames(180);

        clAssetManager lPool = clGameRefs.pAssetManager;
        lPool.mCreateAsset(clGameDefs.cGAME_ELEMENT_HAZARD, 0);
        GameObject lHazard = lPool.mGetAssetGameObject();
        lPool.mSetAssetDefaults(clGameDefs.cGAME_ELEMENT_HAZARD, 0, new Vector3(20, 0, -50));
        Player.Frame();
        // One frame must move the hazard 40/60 toward negative z; after 6 more frames, 7 in all,
        // it stands at -50 - 7 × 40/60 ≈ -54.667.
        Assert.Equal(-50 - 40f / 60, lHazard.transform.position.z, 3);
        Player.Frames(6);
        Assert.Equal(-54.667f, lHazard.transform.position.z, 2);
        Assert.True(lHazard.activeSelf);
        Player.Frame();
        // One frame later the hazard is past the end and deactivated, and the next request for a
        // hazard of type 0 must hand back that same object, not a new one.
        Assert.False(lHazard.activeSelf);

        lPool.mCreateAsset(clGameDefs.cGAME_ELEMENT_HAZARD, 0);
        Assert.Same(lHazard, lPool.mGetAssetGameObject());
        Game.NoErrors();
    }

    [Fact]
    public void ADragInTheLowerRegionSteersWithinLimitsAndAPressAboveDoesNothing()
    {
        PlayNormal();
        // the player is enabled with the dispenser; it cannot hit anything until its intro ends
        GameWait.Until(() => clGameData.pGame.pSpeed > 0);
        Player.Frame();
        Assert.Equal(0, PlayerT.position.x);

        Player.Press(384, 300);
        Player.Frame();
        // Dragging right by 300 pixels sends the player toward negative x, so drag and movement
        // are opposite in sign; it reaches -27 after 45 frames, and the drag back to 84 brings it
        // to 9.
        Player.Move(684, 300);
        Player.Frames(5);
        Assert.InRange(PlayerT.position.x, -6, -1);
        Assert.True(Game.Logged("audio: PlayerSlideTurn1"));
        Player.Frames(40);
        Assert.Equal(-27, PlayerT.position.x);

        Player.Move(84, 300);
        Player.Frames(30);
        Assert.Equal(9, PlayerT.position.x);

        // released while moving: it eases to a stop
        Player.Move(234, 300);
        // After the release, 16 frames of easing must lower x, and 5 more frames must leave it
        // unchanged, which shows the slide has stopped.
        Player.Frames(5);
        Player.Release();
        float lAtRelease = PlayerT.position.x;
        Player.Frames(16);
        float lStopped = PlayerT.position.x;
        Assert.True(lStopped < lAtRelease);
        Player.Frames(5);
        Assert.Equal(lStopped, PlayerT.position.x);

        // the top of the screen (above height / 1.2) is not the control region
        Player.Press(384, 1000);
        Player.Frame();
        Player.Move(84, 1000);
        Player.Frames(10);
        Player.Release();
        Player.Frame();
        Assert.Equal(lStopped, PlayerT.position.x);
        Game.NoErrors();
    }

    [Fact]
    public void APickupAdds200TokensShowsThePointsPropAndPlaysTheGrabSound()
    {
        PlayNormal();
        // clGameData.pPlayer.pPosition is written once the player's intro has ended
        GameWait.Until(() => clGameData.pPlayer.pPosition.z != 0);
        Vector3 lAt = PlayerT.position;

        clAssetManager lPool = clGameRefs.pAssetManager;
        lPool.mCreateAsset(clGameDefs.cGAME_ELEMENT_ITEM, clItemDefs.cITEM_A);
        GameObject lItem = lPool.mGetAssetGameObject();
        // The item goes 2.5 ahead in z on the player's own x, so the player reaches it within the
        // 3 frames that follow.
        lPool.mSetAssetDefaults(clGameDefs.cGAME_ELEMENT_ITEM, clItemDefs.cITEM_A, new Vector3(lAt.x, 0, lAt.z + 2.5f));
        int lPoints = clGameData.pProperties.pPoints;
        Player.Frames(3);

        Assert.False(lItem.activeSelf);
        Assert.Equal(200, clGameData.pProperties.pTokens);
        // The pickup adds 200 points as well as 200 tokens; the spare 0 to 2 allows for points the
        // run itself adds in those frames.
        Assert.InRange(clGameData.pProperties.pPoints, lPoints + 200, lPoints + 202);
        Assert.True(Game.Logged("audio: GrabToken"));
        GameObject lProp = Game.Find("Prop_A");
        Assert.NotNull(lProp);
        Assert.Equal(lAt.x, lProp.transform.position.x);
        Assert.InRange(lProp.transform.position.z, lAt.z - 1, lAt.z + 2.5f);
        Assert.Equal("200", clGameRefs.pHUD.pScript.pTokens.pValue.text);
        Assert.Equal(clGameData.pProperties.pPoints.ToString("N0"), clGameRefs.pHUD.pScript.pPoints.pValue.text);
        Game.NoErrors();
    }
}
