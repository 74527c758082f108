// Test driver: plays the game as example/ runs it, with a player's commands (see README) and a fresh prefs file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

static class Play
{
    /// <summary>Every line the run printed: scene loads, what the scripts print, gui/objects/prefs output.</summary>
    public static readonly List<string> Printed = new List<string>();
    static string prefsFile;

    /// <summary>A fresh player at 1280x720 with empty PlayerPrefs, at scene 0 or the named scene. The scene is
    /// built and awake; its scripts' Start runs in the first frame, so prefs set now are read there.</summary>
    public static void Start(string scene = null)
    {
        if (prefsFile != null) File.Delete(prefsFile);
        prefsFile = Path.GetTempFileName();
        Printed.Clear();
        UnityHost.Output = Printed.Add;
        Screen.SetResolution(1280, 720, false);
        Scenes.Start(scene, prefsFile);
    }

    /// <summary>Runs the commands in order, as lines typed into example/.</summary>
    public static void Do(params string[] commands)
    {
        foreach (var c in commands) Scenes.Command(c);
    }

    /// <summary>The scene loaded last.</summary>
    public static string Scene => Application.loadedLevelName;

    /// <summary>A level as a player meets it, with the tutorial off (its lessons take the first clicks) and the mouse
    /// in the middle of the screen (at an edge it scrolls the view).</summary>
    public static void Level(string level, int money = 0, int rank = 0)
    {
        Start(level);
        PlayerPrefs.SetInt("tutorial", 0);
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("rank", rank);
        Do("move 640 360");
    }

    /// <summary>The first control drawn last frame that matches.</summary>
    public static UnityHost.Drawn Drawn(Func<UnityHost.Drawn, bool> match) => UnityHost.DrawnControls.FirstOrDefault(match);

    /// <summary>The screen point, as the commands take it ("x y", origin top left), where the main camera shows a world point.</summary>
    public static string At(Vector3 world)
    {
        var p = Camera.main.WorldToScreenPoint(world);
        return FormattableString.Invariant($"{p.x} {Screen.height - p.y}");
    }
}
