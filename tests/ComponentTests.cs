/*
 * Drives single game components frame by frame through Player, on objects built in a fresh scene
 * or in a booted game, and checks what they show, log or do to their objects. Placed sets a
 * component's fields before it wakes, Button puts a collider button where the menu camera sees it,
 * and OnScreen, Press and Release turn world points into pointer input. Tests that need the whole
 * game call Game.Boot, which also resets static state; the others start from Player.Reset. Most
 * end with Game.NoErrors, so a script exception printed to the log fails them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class ComponentTests
{
    // A component on a new object whose fields are set before it wakes, as a prefab's would be.
    static T Placed<T>(string aName, Action<T> aSetup) where T : Component
    {
        GameObject lObject = new GameObject(aName);
        // An inactive object holds back the new component's Awake until SetActive(true), so
        // whatever aSetup assigns is already there when Awake runs.
        lObject.SetActive(false);
        T lComponent = lObject.AddComponent<T>();
        aSetup(lComponent);
        lObject.SetActive(true);
        return lComponent;
    }

    // A 1x1 button seen by the menu camera at (aX, aY); its events are written to aEvents.
    static clButton Button(float aX, float aY, List<string> aEvents)
    {
        GameObject lObject = new GameObject("Button");
        lObject.transform.position = new Vector3(aX, aY, 0);
        lObject.AddComponent<BoxCollider2D>();
        clButton lButton = lObject.AddComponent<clButton>();
        // Each callback writes its own tag, so a test can check both which events fired and the
        // order they fired in.
        lButton.mOnEventDown = () => aEvents.Add("Down");
        lButton.mOnEventUp = () => aEvents.Add("Up");
        lButton.mOnEvent = s => aEvents.Add("Event " + s);
        // One frame lets the new button run its start-up before a test calls mInput on it.
        Player.Frame();
        return lButton;
    }

    static Vector3 OnScreen(float aX, float aY)
    {
        // Converts a world point to screen pixels through the menu camera, so a press lands where
        // that camera shows the point.
        return clGameRefs.pMenuCamera.pScript.pCamera.WorldToScreenPoint(new Vector3(aX, aY, 0));
    }

    static void Press(Vector3 aAt) { Player.Press(aAt.x, aAt.y); }

    /// <summary>
    /// The pointer is moved before the release, so the release happens at aAt rather than where the
    /// press was.
    /// </summary>
    static void Release(Vector3 aAt) { Player.Move(aAt.x, aAt.y); Player.Release(); }

    [Fact]
    public void AButtonPressedAndReleasedDuringARunScalesAndRaisesDownThenUp()
    {
        Game.Boot();
        List<string> lEvents = new List<string>();
        clButton lButton = Button(100, 2, lEvents);
        Vector3 lIn = OnScreen(100, 2);

        // Before Game.Play no run is going, and a press on the button is expected to raise nothing
        // at all.
        Press(lIn);
        lButton.mInput();
        Assert.Empty(lEvents);
        Release(lIn);
        Player.Frame();

        Game.Play();
        Press(lIn);
        lButton.mInput();
        // The scale-up to 1.1 comes on the same mInput call as the press. The Down events only
        // appear after the next frame's call.
        Assert.Equal(new Vector3(1.1f, 1.1f, 1f), lButton.transform.localScale);
        Player.Frame();
        lButton.mInput();
        Assert.Equal(new[] { "Down", "Event Down" }, lEvents);
        Release(lIn);
        lButton.mInput();
        // A release on the button adds Up and then Event Up, and the scale goes back to one.
        Assert.Equal(new[] { "Down", "Event Down", "Up", "Event Up" }, lEvents);
        Assert.Equal(Vector3.one, lButton.transform.localScale);
        Player.Frame();
        Game.NoErrors();
    }

    [Fact]
    public void APressThatLeavesOrStartsOffAButtonGivesNoUp()
    {
        Game.Boot();
        Game.Play();
        List<string> lTouch = new List<string>();
        clButton lButton = Button(100, 2, lTouch);
        Vector3 lIn = OnScreen(100, 2), lOut = OnScreen(102, 2);

        Press(lIn);
        lButton.mInput();
        Player.Frame();
        // Sliding off the button drops the pressed scale back to one. The later release at lIn
        // must raise no Up.
        Player.Move(lOut.x, lOut.y);
        lButton.mInput();
        Assert.Equal(Vector3.one, lButton.transform.localScale);
        Player.Frame();
        Release(lIn);
        lButton.mInput();
        Player.Frame();
        // A press that starts off the button and ends on it raises nothing either, so the list
        // keeps only the first Down.
        Press(lOut);
        lButton.mInput();
        Player.Frame();
        Release(lIn);
        lButton.mInput();
        Player.Frame();
        Assert.Equal(new[] { "Down", "Event Down" }, lTouch);

        // The same rules are checked again with the device set to desktop, using a second button
        // two units lower.
        SystemInfo.deviceType = DeviceType.Desktop;
        List<string> lMouse = new List<string>();
        clButton lClick = Button(100, -2, lMouse);
        Vector3 lOn = OnScreen(100, -2);
        Press(lOn);
        lClick.mInput();
        Player.Frame();
        // Releasing away from the button must not count as an Up, and the scale must be back to
        // one.
        Release(lOut);
        lClick.mInput();
        Assert.Equal(Vector3.one, lClick.transform.localScale);
        Player.Frame();
        Press(lOut);
        lClick.mInput();
        Player.Frame();
        Release(lOn);
        lClick.mInput();
        Player.Frame();
        Assert.Equal(new[] { "Down", "Event Down" }, lMouse);
        Game.NoErrors();
    }

    [Fact]
    public void TheFpsLabelShowsTheSmoothedFrameTime()
    {
        Player.Reset();
        new GameObject("FPS").AddComponent<clFPS>();

        // At the 1/60 s frame step the label settles on 16.7 ms. The first reading is a tenth of
        // that, so the label is expected to show a smoothed value that starts low and reaches the
        // frame time within 100 frames.
        Player.Frame();
        Assert.Contains("GUI \"1.7 ms (600 fps)\"", Player.ScreenLines());
        Player.Frames(99);
        Assert.Contains("GUI \"16.7 ms (60 fps)\"", Player.ScreenLines());
        Game.NoErrors();
    }

    static clAutoDestructParticleSystem Particles(bool aAutoDestruct, params float[] aDurations)
    {
        // Makes one particles entry per duration, each with its own ParticleSystem whose duration
        // and start lifetime both equal that value. Every entry gets the same aAutoDestruct flag.
        return Placed<clAutoDestructParticleSystem>("Particles", a =>
        {
            a.particles = new clParticleData[aDurations.Length];
            for (int i = 0; i < aDurations.Length; i++)
            {
                ParticleSystem lSystem = a.gameObject.AddComponent<ParticleSystem>();
                lSystem.duration = lSystem.startLifetime = aDurations[i];
                a.particles[i].particleSystem = lSystem;
                a.particles[i].autoDestruct = aAutoDestruct;
            }
        });
    }

    [Fact]
    public void ParticlesDestroyTheirObjectOnceTheLastSystemHasRunOut()
    {
        Player.Reset();
        clAutoDestructParticleSystem lParticles = Particles(true, 0.5f, 1f);
        GameObject lObject = lParticles.gameObject;
        ParticleSystem[] lSystems = lObject.GetComponents<ParticleSystem>();

        // At 90 frames (1.5 s) the 0.5 s system has stopped emitting but the 1 s one has not, so
        // the object stays. By 130 frames (about 2.17 s) both have run out and the object must be
        // destroyed.
        Player.Frames(90);
        // This uses UnityEngine.Object equality, which reports a destroyed object as null. A plain
        // reference check such as Assert.Null would not see the destruction.
        Assert.False(lObject == null);
        Assert.False(lSystems[0].enableEmission);
        Assert.True(lSystems[1].enableEmission);
        Player.Frames(40);
        Assert.True(lObject == null);

        // a layer override skips an entry with no system and still sets the others
        clAutoDestructParticleSystem lLayered = Placed<clAutoDestructParticleSystem>("Layered", a =>
        {
            a.overrideLayer = true;
            a.sortingLayerName = "Front";
            // Entry 0 is left without a system and only entry 1 has one. A MeshRenderer is added
            // so the override has a renderer to set.
            a.particles = new clParticleData[2];
            a.particles[1].particleSystem = a.gameObject.AddComponent<ParticleSystem>();
            a.gameObject.AddComponent<MeshRenderer>();
        });
        Assert.Equal("Front", lLayered.GetComponent<Renderer>().sortingLayerName);
        Game.NoErrors();
    }

    [Fact]
    public void TheControlBoxReportsAnUpOnlyOnTheFrameAFingerLiftsInItsRegion()
    {
        Player.Reset();
        clControlBox lBox = new clControlBox();
        // The box is built with new and enabled by hand, so only the test's calls and Player input
        // drive it.
        lBox.mEnabled(true);
        Assert.False(lBox.mIsControlUp(clControlBox.enControlButton.RegionDown));
        // A press at (384, 300) is expected to fall in the RegionDown area. While it is held, no
        // Up is reported.
        Player.Press(384, 300);
        Player.Frame();
        Assert.False(lBox.mIsControlUp(clControlBox.enControlButton.RegionDown));
        Player.Release();
        // The Up is seen between the release and the next frame. It is gone once that frame has
        // run.
        Assert.True(lBox.mIsControlUp(clControlBox.enControlButton.RegionDown));
        Player.Frame();
        Assert.False(lBox.mIsControlUp(clControlBox.enControlButton.RegionDown));
    }

    [Fact]
    public void KillLoopEndsAParticleObjectAfterItsForcedTime()
    {
        Player.Reset();
        clAutoDestructParticleSystem lParticles = Particles(false, 5f);
        GameObject lObject = lParticles.gameObject;

        // A 5 s system with auto-destruct off keeps its object through 300 frames (5 s).
        Player.Frames(300);
        Assert.False(lObject == null);
        // The 0.5 s call is the one that counts. The object outlives 25 frames (about 0.42 s) and
        // is gone by 35 (about 0.58 s), so the later 60 s call does not push the end back.
        lParticles.KillLoop(0.5f);
        lParticles.KillLoop(60f);
        Player.Frames(25);
        Assert.False(lObject == null);
        Player.Frames(10);
        Assert.True(lObject == null);
        Game.NoErrors();
    }

    [Fact]
    public void ASubMenuShadowFadesInWaitsAndFadesOutWhenItsMenuLeaves()
    {
        Game.Boot();
        clFadeShadow lShadow = UnityEngine.Object.FindObjectOfType<clSubMain>().pShadowInstance;
        SpriteRenderer lSprite = lShadow.GetComponent<SpriteRenderer>();
        // The shadow is expected under the menu manager's transform, idle, at half alpha.
        Assert.Same(clMenuManager.GetInstance().transform, lShadow.transform.parent);
        Assert.Equal(clFadeShadow.STATE_IDLE, lShadow.currentState);
        Assert.Equal(0.5f, lSprite.color.a);

        Game.Tap("Settings");
        // Runs up to 120 frames after Settings is tapped, stopping as soon as the shadow enters
        // its fade-out.
        for (int i = 0; i < 120 && lShadow.currentState != clFadeShadow.STATE_FADE_OUT; i++)
        {
            Player.Frame();
        }
        // Nine frames into the fade the alpha must lie between its 0.5 start and near zero. Twenty
        // frames later the shadow object must be destroyed.
        Player.Frames(9);
        Assert.InRange(lSprite.color.a, 0.05f, 0.45f);
        Player.Frames(20);
        Assert.True(lShadow == null);
        Game.NoErrors();
    }

    [Fact]
    public void TheColorFaderStopsLoopsOrLoopsOnceByStyle()
    {
        Player.Reset();
        // Builds three faders, one per style. Each fades in over 0.5 s (30 frames at the 1/60 s
        // step) on its own SpriteRenderer.
        clMenuColorFader[] lFaders = new[] { clMenuColorFader.STYLE.STYLE_DEFAULT, clMenuColorFader.STYLE.STYLE_LOOP, clMenuColorFader.STYLE.STYLE_LOOP_ONCE }
            .Select(s => Placed<clMenuColorFader>("Fader", f =>
            {
                f.gameObject.AddComponent<SpriteRenderer>();
                f.initialState = clMenuColorFader.STATE.STATE_FADE_IN;
                f.style = s;
                f.interpolationTime = 0.5f;
            })).ToArray();
        clMenuColorFader lDefault = lFaders[0], lLoop = lFaders[1], lOnce = lFaders[2];

        // At 15 frames, half of 30, the default fader is about half faded in.
        Player.Frames(15);
        Assert.InRange(lDefault.fadeSprite.color.a, 0.4f, 0.6f);
        // At 35 frames the default fader has stopped at full alpha, while both looping styles have
        // turned to fade out.
        Player.Frames(20);
        Assert.True(lDefault.IsIdle());
        Assert.Equal(1f, lDefault.fadeSprite.color.a);
        Assert.Equal(clMenuColorFader.STATE.STATE_FADE_OUT, lLoop.currentState);
        Assert.Equal(clMenuColorFader.STATE.STATE_FADE_OUT, lOnce.currentState);
        // At 70 frames, past a second 30-frame fade, the loop style is fading in again. The
        // loop-once style has stopped at zero alpha.
        Player.Frames(35);
        Assert.True(lDefault.IsIdle());
        Assert.Equal(clMenuColorFader.STATE.STATE_FADE_IN, lLoop.currentState);
        Assert.False(lLoop.IsIdle());
        Assert.True(lOnce.IsIdle());
        Assert.Equal(0f, lOnce.fadeSprite.color.a);
        Game.NoErrors();
    }

    [Fact]
    public void ATriggerHitAndTheDebugDisablerSwitchTheirObjectOff()
    {
        Player.Reset();
        GameObject lHit = new GameObject("Hit");
        // mTriggerEnter is called directly, with no collision, and must switch its object off. The
        // debug component does the same just by being added.
        lHit.AddComponent<clTriggerHit>().mTriggerEnter();
        GameObject lDebug = new GameObject("Debug");
        lDebug.AddComponent<clDEBUG_DisableOnAwake>();

        Assert.False(lHit.activeSelf);
        Assert.False(lDebug.activeSelf);
        Game.NoErrors();
    }

    /// <summary>
    /// The leaderboard id that the PlayGames log lines are expected to name.
    /// </summary>
    const string cBOARD = "YOUR_ANDROID_LEADERBOARD_ID";

    [Fact]
    public void TheLeaderboardSignsInFirstAndScoresNeedASignIn()
    {
        // aSetup runs before the loader, so the game starts with no connection.
        Game.Boot(aSetup: () => Device.Connected = false);
        Assert.False(clGameCenterWrapper.pInstance.mIsUserAuthenticated());
        // Offline, the score report and the Leaderboard tap each fail to sign in. That gives
        // exactly two failure lines and no score or leaderboard line.
        clGameCenterWrapper.pInstance.mReportScore(500, "SCORE");
        Game.Tap("Leaderboard");
        Player.Frames(2);
        Assert.DoesNotContain(Player.Log, l => l.StartsWith("PlayGames: score"));
        Assert.Equal(2, Player.Log.Count(l => l == "PlayGames: sign-in failed (no connection)"));
        Assert.DoesNotContain(Player.Log, l => l.StartsWith("PlayGames: leaderboard"));

        Device.Connected = true;
        // Once connected, the tap signs in and opens the board with nothing after the colon, so
        // the offline 500 is not expected to be kept.
        Game.Tap("Leaderboard");
        Player.Frames(2);
        Assert.True(clGameCenterWrapper.pInstance.mIsUserAuthenticated());
        Assert.True(Game.Logged("PlayGames: leaderboard " + cBOARD + ": "));
        // A report made while signed in appears as 500 the next time the board opens.
        clGameCenterWrapper.pInstance.mReportScore(500, "SCORE");
        Game.Tap("Leaderboard");
        Assert.True(Game.Logged("PlayGames: leaderboard " + cBOARD + ": 500"));
        Game.NoErrors();
    }

    [Fact]
    public void OffAndroidTheLeaderboardAndTheAndroidToolsStandDown()
    {
        // With the platform set to iPhone before the loader runs, no PlayGames or Android line may
        // be logged. The locale calls return a fixed message instead of a code.
        Game.Boot(aSetup: () => Application.platform = RuntimePlatform.IPhonePlayer);
        clGameCenterWrapper.pInstance.mReportScore(500, "SCORE");
        Game.Tap("Leaderboard");
        clAndroidTools.mCallFacebook();
        clAndroidTools.mShareMessage("Subject", "Message");

        Assert.DoesNotContain(Player.Log, l => l.StartsWith("PlayGames") || l.StartsWith("Android"));
        Assert.False(clGameCenterWrapper.pInstance.mIsUserAuthenticated());
        Assert.False(clAndroidTools.mIsConnected());
        Assert.Equal("Not on Android Platform when requesting locale", clAndroidTools.mGetAndroidLocaleLanguageCode());
        Assert.Equal("Not on Android Platform when requesting locale", clAndroidTools.mGetAndroidLocaleCountryCode());
        Game.NoErrors();
    }

    [Fact]
    public void OnAndroidTheToolsAskTheDevice()
    {
        Player.Reset();
        // The test expects the device values Player.Reset leaves, connected and SDK level 28,
        // together with the language and country set here.
        Device.Language = "pt";
        Device.Country = "BR";

        Assert.True(clAndroidTools.mIsConnected());
        Device.Connected = false;
        Assert.False(clAndroidTools.mIsConnected());
        Assert.Equal("pt", clAndroidTools.mGetAndroidLocaleLanguageCode());
        Assert.Equal("BR", clAndroidTools.mGetAndroidLocaleCountryCode());
        Assert.Equal(28, clAndroidTools.mGetSDKLevel());
        clAndroidTools.mCallFacebook();
        Assert.True(Game.Logged("Android: Facebook page opened"));
    }

    [Fact]
    public void SharingStartsASendActivityWithTheTextOrTheSavedScreenshot()
    {
        Player.Reset();
        // A text share is expected as one SEND intent carrying the subject and the text extras, in
        // that order.
        clAndroidTools.mShareMessage("Subject", "Message");
        Assert.True(Game.Logged("Android: startActivity Intent { act=android.intent.action.SEND typ=text/plain extras={"
            + "android.intent.extra.SUBJECT=Subject, android.intent.extra.TEXT=Message} }"));

        clAndroidTools.ShareScreenshot(new Texture2D(4, 4), "Message", "Subject");
        string lFile = Directory.GetFiles(Application.persistentDataPath, "*.png").Single();
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(lFile).Take(4));
        Assert.True(Game.Logged("Android: startActivity Intent { act=android.intent.action.SEND typ=image/png extras={"
            + "android.intent.extra.STREAM=file://" + lFile + ", android.intent.extra.TEXT=Message, android.intent.extra.SUBJECT=Subject} }"));
    }
}
