// The host's part of what Unity does: it creates the scene's Loader object with clLoader, then
// runs the frame loop of the stand-in (stubs/) and feeds it input read from standard input, one
// command a line: frames N, press X Y, move X Y, release, tap NAME, key NAME, screen, quit.
// Usage: dotnet run --project host [data folder] < session.txt
// The data folder (where the profile is saved) defaults to ./data.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

public static class Program
{
    public static void Main(string[] aArgs)
    {
        // Defaults: Android, 768 x 1024, handheld, connected.
        Player.Reset();

        string lDataPath = (aArgs.Length > 0) ? aArgs[0] : Path.Combine(Directory.GetCurrentDirectory(), "data");
        Directory.CreateDirectory(lDataPath);
        Application.persistentDataPath = lDataPath;

        new GameObject("Loader").AddComponent<clLoader>();

        string lLine;
        while ((lLine = Console.ReadLine()) != null)
        {
            string[] lWords = lLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (lWords.Length == 0)
            {
                continue;
            }
            switch (lWords[0])
            {
                case "frames":  Player.Frames(int.Parse(lWords[1], CultureInfo.InvariantCulture)); break;
                case "press":   Player.Press(mFloat(lWords[1]), mFloat(lWords[2])); break;
                case "move":    Player.Move(mFloat(lWords[1]), mFloat(lWords[2])); break;
                case "release": Player.Release(); break;
                case "key":     Player.Key(lWords[1]); break;
                case "tap":
                    string lName = lLine.Trim().Substring(3).Trim();
                    if (!Player.Tap(lName))
                    {
                        Player.Print("tap: no active object named " + lName);
                    }
                    break;
                case "screen":
                    foreach (string lScreenLine in Player.ScreenLines())
                    {
                        Console.WriteLine(lScreenLine);
                    }
                    break;
                case "quit":    return;
                default:        Player.Print("unknown command: " + lLine.Trim()); break;
            }
        }
    }

    private static float mFloat(string aText)
    {
        return float.Parse(aText, CultureInfo.InvariantCulture);
    }
}
