// Boots the game as the host does (the Loader object with clLoader on a fresh stand-in scene) and
// gives the tests the host's steps. The game's state is static, so tests run one at a time and each
// boot puts the game's static fields back to their first values, as a new process would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    static readonly List<KeyValuePair<FieldInfo, object>> sStatics = typeof(clLoader).Assembly.GetTypes()
        .Where(t => !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();

    // A new scene and a new data folder (or the given one, for a restart); the main menu is showing
    // when it returns. aSetup runs before the loader, e.g. to set the device offline.
    public static void Boot(string aDataPath = null, Action aSetup = null)
    {
        Player.Reset();
        foreach (KeyValuePair<FieldInfo, object> s in sStatics)
        {
            s.Key.SetValue(null, s.Value is Array a ? a.Clone() : s.Value);
        }
        Application.persistentDataPath = aDataPath ?? Directory.CreateTempSubdirectory().FullName;
        aSetup?.Invoke();
        new GameObject("Loader").AddComponent<clLoader>();
        Player.Frames(150);
    }

    // A player who has done the tutorial (a tutorial run scores nothing).
    public static void BootPastTutorial(Action aSetup = null)
    {
        Boot(null, aSetup);
        clGameRefs.pProfileManager.mSetTutorial(false);
    }

    // The same device and data folder, a new process.
    public static void Restart()
    {
        Boot(Application.persistentDataPath);
    }

    public static void Tap(string aName)
    {
        Assert.True(Player.Tap(aName), "nothing to tap named " + aName);
    }

    // Taps Play on the main menu and runs until the player is on the slope.
    public static void Play()
    {
        Tap("Play");
        Player.Frames(150);
    }

    public static GameObject Find(string aName)
    {
        return GameObject.Find(aName);
    }

    public static bool Logged(string aLine)
    {
        return Player.Log.Contains(aLine);
    }

    // A script that threw is printed and the game goes on, as in Unity: no test may pass over one.
    public static void NoErrors()
    {
        Assert.DoesNotContain(Player.Log, l => l.StartsWith("Exception:"));
    }
}

public static class GameWait
{
    // Runs frames until aDone holds (checked after each frame), at most aMax frames.
    public static void Until(Func<bool> aDone, int aMax = 600)
    {
        for (int i = 0; i < aMax && !aDone(); i++)
        {
            Player.Frame();
        }
        Assert.True(aDone(), "not reached in " + aMax + " frames");
    }
}
