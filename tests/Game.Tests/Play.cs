// Test driver: plays the game as example/ runs it, with a player's commands (see README) and a fresh prefs file.
using System;
using System.Collections.Generic;
using System.IO;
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

    /// <summary>Left click on the screen point where the main camera shows a world point.</summary>
    public static void Click(Vector3 world)
    {
        var p = Camera.main.WorldToScreenPoint(world);
        Do(FormattableString.Invariant($"click {p.x} {Screen.height - p.y}"));
    }
}
