// Jobs 1-5 and 22 (the front end), played through example/ with a player's input.
using System;
using UnityEngine;
using Xunit;
using static Play;

public class FrontEndTests
{
    static Transform Tile(string level) => GameObject.Find("level_" + level).transform;

    [Fact]
    public void SplashSweepsThenLoadsTheDemoMenu()
    {
        Start();
        Do("wait 1");
        Assert.Equal("splash", Scene);
        Assert.NotNull(Drawn(d => d.Style == "Gradient"));
        Do("wait 5");
        Assert.Equal("demo_main_menu", Scene);
    }

    [Fact]
    public void DemoMenuNewGameMarksTheFirstRunThenContinueResumes()
    {
        Start("demo_main_menu");
        Do("frames 1", "click newGameGUI");
        Assert.Equal(1, PlayerPrefs.GetInt("demo_first_run"));
        Assert.Equal("Green Gulch", Scene);
        PlayerPrefs.SetString("demo_Continue_level", "The Cork");
        Do("load demo_main_menu", "frames 1", "click continueGameGUI");
        Assert.Equal("The Cork", Scene);
    }

    // Continue loads the level the game saved to continue from.
    [Fact]
    public void FullMenuThrowsBombsAtGemsBehindNewGameThenContinueResumes()
    {
        Start("main_menu");
        Do("wait 3.2");
        Assert.NotNull(GameObject.Find("topaz(Clone)"));
        Assert.NotNull(GameObject.Find("bomb_prefab(Clone)"));
        Do("click newGameGUI");
        Assert.Equal(1, PlayerPrefs.GetInt("first_run"));
        Assert.Equal("Green Gulch", Scene);
        PlayerPrefs.SetString("demo_Continue_level", "The Cork");
        Do("load main_menu", "frames 1", "click continueGameGUI");
        Assert.Equal("The Cork", Scene);
    }

    // The resolution list sets the screen; the key page shows the F1-F4 bomb quick-selects that play uses and
    // binds a typed key by its key name, and leaving it drops a pending binding; toggles and the back button save
    // their prefs.
    [Fact]
    public void OptionsSetResolutionRebindKeysAndSaveTheirPrefs()
    {
        Start("options_menu");
        Do("wait 2.5", "click 1280x720", "click 800x600");
        Assert.Equal(800, Screen.width);
        Assert.Null(Drawn(d => d.Kind == "Window"));   // the list closes
        Do("click Keybindings");
        foreach (var key in new[] { "f1", "f2", "f3", "f4" }) Assert.NotNull(Drawn(d => d.Kind == "Button" && d.Text == key));
        Do("click space", "key x");
        Assert.Equal("x", PlayerPrefs.GetString("spawnBombKey"));
        Do("click x", "key escape", "type z");   // Escape drops the pending binding
        Assert.Equal("x", PlayerPrefs.GetString("spawnBombKey"));
        Do("click Keybindings", "click x", "type Z");   // a shifted letter binds the key's name
        Assert.Equal("z", PlayerPrefs.GetString("spawnBombKey"));
        Do("click Back to Options", "scroll -5", "wait 0.5");
        var label = Drawn(d => d.Text == "Edge Scrolling");
        var toggle = Drawn(d => d.Kind == "Toggle" && d.Rect.y == label.Rect.y);
        Do(FormattableString.Invariant($"click {toggle.Rect.x + toggle.Rect.width / 2} {toggle.Rect.y + toggle.Rect.height / 2}"));
        Assert.Equal(0, PlayerPrefs.GetInt("edgeScroll", 1));
        Do("click menu_back");
        Assert.Equal(1f, PlayerPrefs.GetFloat("SFX_Volume", 0));
        Assert.Equal("demo_main_menu", Scene);
    }

    [Fact]
    public void BeatenLevelUnlocksTheNextTileWhichLoadsOnClick()
    {
        Start("level_select");
        PlayerPrefs.SetInt("Green Gulchbeat", 1);
        PlayerPrefs.SetInt("Green Gulchscore", 500);
        Do("wait 2.5");   // the reveal waits up to 1 s at random, then 1 s more
        Assert.Equal(1, PlayerPrefs.GetInt("The Corkunlocked"));
        Assert.True(Tile("The Cork").Find("number").gameObject.activeSelf);
        Assert.NotNull(Drawn(d => d.Text == "Lifetime Score: 500"));
        Do("click " + At(Tile("The Cork").position));
        Assert.Equal("The Cork", Scene);
    }

    // A played level's tile shows and loads, even before its previous level is beaten.
    [Fact]
    public void PlayedLevelTileIsShownAndLoads()
    {
        Start("level_select");
        PlayerPrefs.SetInt("demo_The Corkplayed", 1);
        Do("frames 1");
        Assert.True(Tile("The Cork").Find("number").gameObject.activeSelf);
        Do("click " + At(Tile("The Cork").position));
        Assert.Equal("The Cork", Scene);
    }

    // The end plate forgets the demo's run, the level to continue from included.
    [Fact]
    public void EndPlateClearsTheDemoRunAndReturnsToTheDemoMenuOnAClick()
    {
        Start("demo_end_plate");
        PlayerPrefs.SetInt("demo_first_run", 1);
        PlayerPrefs.SetString("demo_Continue_level", "The Cork");
        Do("click 640 360");
        Assert.Equal(0, PlayerPrefs.GetInt("demo_first_run"));
        Assert.Equal("", PlayerPrefs.GetString("demo_Continue_level"));
        Assert.Equal("demo_end_plate", Scene);   // clicks wait for the fade to clear
        Do("wait 1", "click 640 360");
        Assert.Equal("demo_main_menu", Scene);
    }
}
