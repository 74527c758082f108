// Jobs 1-5 and 22 (the front end), played through example/ with a player's input, and the front-end mends of
// issue 7.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FrontEndTests
{
    static UnityHost.Drawn Drawn(Func<UnityHost.Drawn, bool> match) => UnityHost.DrawnControls.FirstOrDefault(match);

    static Transform Tile(string level) => GameObject.Find("level_" + level).transform;

    [Fact]
    public void SplashSweepsThenLoadsTheDemoMenu()
    {
        Play.Start();
        Play.Do("wait 1");
        Assert.Equal("splash", Play.Scene);
        Assert.NotNull(Drawn(d => d.Style == "Gradient"));
        Play.Do("wait 5");
        Assert.Equal("demo_main_menu", Play.Scene);
    }

    [Fact]
    public void DemoMenuNewGameMarksTheFirstRunThenContinueResumes()
    {
        Play.Start("demo_main_menu");
        Play.Do("frames 1", "click newGameGUI");
        Assert.Equal(1, PlayerPrefs.GetInt("demo_first_run"));
        Assert.Equal("Green Gulch", Play.Scene);
        PlayerPrefs.SetString("demo_Continue_level", "The Cork");
        Play.Do("load demo_main_menu", "frames 1", "click continueGameGUI");
        Assert.Equal("The Cork", Play.Scene);
    }

    [Fact]
    public void FullMenuThrowsBombsAtGemsBehindNewGame()
    {
        Play.Start("main_menu");
        Play.Do("wait 3.2");
        Assert.NotNull(GameObject.Find("topaz(Clone)"));
        Assert.NotNull(GameObject.Find("bomb_prefab(Clone)"));
        Play.Do("click newGameGUI");
        Assert.Equal(1, PlayerPrefs.GetInt("first_run"));
        Assert.Equal("Green Gulch", Play.Scene);
    }

    [Fact]
    public void OptionsToggleAndBackButtonSaveTheirPrefs()
    {
        Play.Start("options_menu");
        Play.Do("wait 2.5", "scroll -5", "wait 0.5");
        var label = Drawn(d => d.Text == "Edge Scrolling");
        var toggle = Drawn(d => d.Kind == "Toggle" && d.Rect.y == label.Rect.y);
        Play.Do(FormattableString.Invariant($"click {toggle.Rect.x + toggle.Rect.width / 2} {toggle.Rect.y + toggle.Rect.height / 2}"));
        Assert.Equal(0, PlayerPrefs.GetInt("edgeScroll", 1));
        Play.Do("click menu_back");
        Assert.Equal(1f, PlayerPrefs.GetFloat("SFX_Volume", 0));
        Assert.Equal("demo_main_menu", Play.Scene);
    }

    [Fact]
    public void BeatenLevelUnlocksTheNextTileWhichLoadsOnClick()
    {
        Play.Start("level_select");
        PlayerPrefs.SetInt("Green Gulchbeat", 1);
        PlayerPrefs.SetInt("Green Gulchscore", 500);
        Play.Do("wait 2.5");   // the reveal waits up to 1 s at random, then 1 s more
        Assert.Equal(1, PlayerPrefs.GetInt("The Corkunlocked"));
        Assert.True(Tile("The Cork").Find("number").gameObject.activeSelf);
        Assert.NotNull(Drawn(d => d.Text == "Lifetime Score: 500"));
        Play.Click(Tile("The Cork").position);
        Assert.Equal("The Cork", Play.Scene);
    }

    [Fact]
    public void EndPlateClearsTheDemoRunAndReturnsToTheDemoMenuOnAClick()
    {
        Play.Start("demo_end_plate");
        PlayerPrefs.SetInt("demo_first_run", 1);
        Play.Do("click 640 360");
        Assert.Equal(0, PlayerPrefs.GetInt("demo_first_run"));
        Assert.Equal("demo_end_plate", Play.Scene);   // clicks wait for the fade to clear
        Play.Do("wait 1", "click 640 360");
        Assert.Equal("demo_main_menu", Play.Scene);
    }

    // Issue 7, mend 1: a played level's tile shows and loads, even before its previous level is beaten.
    [Fact]
    public void PlayedLevelTileIsShownAndLoads()
    {
        Play.Start("level_select");
        PlayerPrefs.SetInt("demo_The Corkplayed", 1);
        Play.Do("frames 1");
        Assert.True(Tile("The Cork").Find("number").gameObject.activeSelf);
        Play.Click(Tile("The Cork").position);
        Assert.Equal("The Cork", Play.Scene);
    }

    // Issue 7, mend 2: the full menu's Continue loads the level the game saved to continue from.
    [Fact]
    public void FullMenuContinueLoadsTheSavedLevel()
    {
        Play.Start("main_menu");
        PlayerPrefs.SetInt("first_run", 1);
        PlayerPrefs.SetString("demo_Continue_level", "The Cork");
        Play.Do("frames 1", "click continueGameGUI");
        Assert.Equal("The Cork", Play.Scene);
    }

    // Issue 7, mend 3: after the end plate, Continue starts the demo over.
    [Fact]
    public void EndPlateForgetsTheContinueLevel()
    {
        Play.Start("demo_end_plate");
        PlayerPrefs.SetInt("first_run", 1);
        PlayerPrefs.SetString("demo_Continue_level", "The Cork");
        Play.Do("frames 1", "load main_menu", "frames 1", "click continueGameGUI");
        Assert.Equal("Green Gulch", Play.Scene);
    }

    // Issue 7, mend 4: the options show the bomb quick-select keys that play uses.
    [Fact]
    public void KeybindingsShowTheF1ToF4QuickSelects()
    {
        Play.Start("options_menu");
        Play.Do("wait 2.5", "click Keybindings");
        foreach (var key in new[] { "f1", "f2", "f3", "f4" }) Assert.NotNull(Drawn(d => d.Kind == "Button" && d.Text == key));
    }
}
