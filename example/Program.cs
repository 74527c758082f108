// The start: does the Unity editor's and player's part for the scripts in src/ (see README).
using System;
using System.Globalization;
using UnityEngine;

static partial class Scenes
{
    static void Main(string[] args)
    {
        string scene = null, prefs = "prefs.txt";
        // Arguments are read as flag and value pairs: a last flag without a value is ignored, an
        // unknown flag is skipped together with the word after it, and --size 800x600 splits at x
        // into a windowed 800 by 600.
        for (int i = 0; i + 1 < args.Length; i += 2)
            if (args[i] == "--scene") scene = args[i + 1];
            else if (args[i] == "--prefs") prefs = args[i + 1];
            else if (args[i] == "--size") { var s = args[i + 1].Split('x'); Screen.SetResolution(int.Parse(s[0]), int.Parse(s[1]), false); }
        // Once started, each line of standard input runs as one command, until input ends or the
        // host reports a quit request.
        Start(scene, prefs);
        string line;
        while (!UnityHost.QuitRequested && (line = Console.ReadLine()) != null) Command(line);
    }

    /// <summary>A fresh player: registers the scenes in build order, opens the prefs file and loads scene 0 or the named one.</summary>
    internal static void Start(string scene, string prefsFile)
    {
        UnityHost.Reset();
        ProjectSettings();
        UnityHost.SceneLoaded = name => UnityHost.Output("Loaded scene " + name);
        // The array order is the build order, so index 0 is splash, the scene loaded when no
        // --scene is given.
        foreach (var (name, build) in new (string, Action)[] { ("splash", Splash), ("demo_main_menu", DemoMainMenu),
            ("main_menu", MainMenu), ("options_menu", OptionsMenu), ("level_select", LevelSelect), ("Green Gulch", GreenGulch),
            ("The Cork", TheCork), ("demo_end_plate", DemoEndPlate), ("level_builder", LevelBuilder) })
            UnityHost.AddScene(name, build);
        UnityHost.PrefsFile(prefsFile);
        // The cast gives the expression the type object, so LoadScene gets either the scene name
        // or the boxed index 0.
        UnityHost.LoadScene(scene ?? (object)0);
    }

    /// <summary>Runs one command of the player (see README); a wrong one prints a one-line error.</summary>
    internal static void Command(string line)
    {
        // Only ArgumentException becomes a line of output; any other exception leaves Command and,
        // called from Main, ends the program.
        try { Run(line); }
        catch (ArgumentException e) { UnityHost.Output(e.Message); }   // an unknown key name
    }

    static void Run(string line)
    {
        // The line is cut at its first space into the command word and the rest, so "click 100
        // 200" gives "click" and "100 200".
        var a = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        string rest = a.Length > 1 ? a[1] : "";
        // Each word of the rest becomes an invariant-culture float, or NaN when it does not parse;
        // numbers is true only when none is NaN, which includes having no words, so a bare "wait"
        // waits one second while "wait x" falls to the default case.
        float[] n = Array.ConvertAll(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries), s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN);
        bool numbers = !Array.Exists(n, float.IsNaN);
        switch (a[0])
        {
            case "wait" when numbers && n.Length <= 1: UnityHost.Seconds(n.Length == 0 ? 1 : n[0]); break;
            case "frames" when numbers && n.Length == 1: UnityHost.Frames((int)n[0]); break;
            case "key" when rest != "": UnityHost.PressKey(rest); UnityHost.Frames(2); break;
            case "down" when rest != "": UnityHost.KeyDown(rest); UnityHost.Frame(); break;
            case "up" when rest != "": UnityHost.KeyUp(rest); UnityHost.Frame(); break;
            case "type" when rest != "":
                // Each character is a key press followed by a frame, with a space sent by the key
                // name "space", and one more frame follows the last character.
                foreach (char c in rest)
                {
                    try { UnityHost.PressKey(c == ' ' ? "space" : c.ToString()); }
                    catch (ArgumentException) { UnityHost.Type(c.ToString()); }   // no key of its own, as "K"
                    UnityHost.Frame();
                }
                UnityHost.Frame();
                break;
            case "move" when numbers && n.Length == 2: UnityHost.MouseMove(n[0], n[1]); UnityHost.Frame(); break;
            // The numeric form is matched first, so "click 10 20" is always a screen point, never
            // a control labelled "10 20".
            case "click" or "rclick" when numbers && n.Length == 2: UnityHost.Click(n[0], n[1], a[0] == "click" ? 0 : 1); UnityHost.Frames(4); break;
            case "click" or "rclick" when rest != "":
                if (UnityHost.ClickControl(rest, a[0] == "click" ? 0 : 1)) UnityHost.Frames(4);   // the last shows what the click did
                else UnityHost.Output("No control '" + rest + "' was drawn last frame");
                break;
            case "drag" when numbers && n.Length == 4:
                UnityHost.MouseMove(n[0], n[1]); UnityHost.Frame(); UnityHost.MouseButton(0, true); UnityHost.Frame();
                // The pointer moves in five equal steps, one frame each, so drag 0 0 100 50 passes
                // (20,10), (40,20), (60,30), (80,40) and (100,50) with button 0 held.
                for (int i = 1; i <= 5; i++) { UnityHost.MouseMove(n[0] + (n[2] - n[0]) * i / 5, n[1] + (n[3] - n[1]) * i / 5); UnityHost.Frame(); }
                UnityHost.MouseButton(0, false); UnityHost.Frame();
                break;
            case "scroll" when numbers && n.Length == 1: UnityHost.Scroll(n[0]); UnityHost.Frame(); break;
            case "load" when rest != "": UnityHost.LoadScene(rest); break;
            case "gui" when rest == "":
                foreach (var d in UnityHost.DrawnControls)
                    UnityHost.Output(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0},{2:0} {3:0}x{4:0}) \"{5}\" tooltip \"{6}\" style {7}{8}",
                        d.Kind, d.Rect.x, d.Rect.y, d.Rect.width, d.Rect.height, d.Text, d.Tooltip, d.Style, d.Window < 0 ? "" : " window " + d.Window));
                break;
            case "objects" when rest == "":
                foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
                    if (go.activeInHierarchy) UnityHost.Output(go.name + " [" + go.tag + "] " + go.transform.position);
                break;
            case "prefs" when rest == "":
                foreach (var kv in UnityHost.Prefs) UnityHost.Output(kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
                break;
            // A known command word with arguments that fail its guard, such as "frames 1 2", also
            // ends here.
            default: UnityHost.Output("Unknown command '" + line.Trim() + "' (see README)"); break;
        }
    }
}
