// The stand-in's GUI and input rules that the menus rest on, through the game's own screens (issue 3).
using System;
using UnityEngine;
using Xunit;

public class GuiTests
{
    /// <summary>A fresh player at 1280x720 whose first scene is a camera with script T (its GUIStyles named after
    /// their fields), then empty scenes with the other names; runs the first frame.</summary>
    static T Start<T>(params string[] others) where T : MonoBehaviour
    {
        UnityHost.Reset();
        Screen.SetResolution(1280, 720, false);
        T script = null;
        UnityHost.AddScene(typeof(T).Name, () =>
        {
            var go = new GameObject("Main Camera");
            go.AddComponent<Camera>();
            script = go.AddComponent<T>();
            foreach (var f in typeof(T).GetFields())
                if (f.FieldType == typeof(GUIStyle)) f.SetValue(script, new GUIStyle { name = f.Name });
        });
        foreach (var name in others) UnityHost.AddScene(name, () => { });
        UnityHost.LoadScene(0);
        UnityHost.Frame();
        return script;
    }

    /// <summary>Clicks a control drawn last frame: moved to in the next frame, pressed in the one after, released (and fired) in the third,
    /// and a fourth frame draws the result.</summary>
    static void Click(string label)
    {
        Assert.True(UnityHost.ClickControl(label));
        UnityHost.Frames(4);
    }

    [Fact]
    public void DemoMenuOptionsButtonLoadsTheOptionsScene()
    {
        Start<demo_main_menu>("options_menu");
        Click("optionsGUI");   // under the fade box drawn over it
        Assert.Equal("options_menu", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("demo_first_run"));
    }

    [Fact]
    public void ResetConfirmIsModalUntilAnswered()
    {
        Start<Options_Menu>("demo_main_menu");
        Click("ResetData");
        Click("menu_back");   // beneath the modal confirm
        Assert.Equal("Options_Menu", Application.loadedLevelName);
        Click("ConfirmNo");
        Click("menu_back");
        Assert.Equal("demo_main_menu", Application.loadedLevelName);
    }

    [Fact]
    public void ResolutionEntryTakesTheClickBeforeItsBackdrop()
    {
        Start<Options_Menu>();
        UnityHost.Seconds(2.5f);   // the page slides in
        Click("1280x720");
        Click("800x600");
        Assert.Equal(800, Screen.width);
        Assert.DoesNotContain(UnityHost.DrawnControls, d => d.Kind == "Window");
    }

    [Fact]
    public void TypedKeyRebindsTheBombKey()
    {
        Start<Options_Menu>();
        UnityHost.Seconds(2.5f);
        Click("Keybindings");
        Click("space");
        UnityHost.PressKey("x");
        UnityHost.Frame();
        Assert.Equal("x", PlayerPrefs.GetString("spawnBombKey"));
    }
}
