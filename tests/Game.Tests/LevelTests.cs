// Jobs 6-13 and 15-17 (the levels), played through example/ with a player's input, and the level mends of
// issue 7. Screen points are where the main camera shows a world point of the play plane (z 800).
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static System.FormattableString;

public class LevelTests
{
    static UnityHost.Drawn Drawn(Func<UnityHost.Drawn, bool> match) => UnityHost.DrawnControls.FirstOrDefault(match);
    static GameObject[] Bombs => GameObject.FindGameObjectsWithTag("Bomb");
    static Level_Properties Level => Camera.main.GetComponent<Level_Properties>();

    /// <summary>A level as a player meets it, with the tutorial off (its lessons take the first clicks) and the mouse
    /// in the middle of the screen (at an edge it scrolls the view).</summary>
    static void Start(string level, int money = 0, int rank = 0)
    {
        Play.Start(level);
        PlayerPrefs.SetInt("tutorial", 0);
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("rank", rank);
        Play.Do("move 640 360");
    }

    /// <summary>Moves onto the screen point of a world point, then clicks there ("click" or "rclick").</summary>
    static void At(string click, float x, float y)
    {
        var p = Camera.main.WorldToScreenPoint(new Vector3(x, y, 800));
        var point = Invariant($"{p.x} {Screen.height - p.y}");
        Play.Do("move " + point, click + " " + point);
    }

    /// <summary>Moves onto the control drawn last frame in this style, then clicks it.</summary>
    static void Press(string style)
    {
        var r = Drawn(d => d.Style == style).Rect;
        var point = Invariant($"{r.x + r.width / 2} {r.y + r.height / 2}");
        Play.Do("move " + point, "click " + point);
    }

    /// <summary>Right click on the cell at (x, y), then the tool's button of the radial menu.</summary>
    static void Place(string tool, float x, float y)
    {
        At("rclick", x + 0.2f, y + 0.2f);
        Play.Do("wait 0.5");
        Press(tool + "GUI");
        Play.Do("wait 0.3");
    }

    static void Modified(params string[] commands) => Play.Do(new[] { "down left shift" }.Concat(commands).Append("up left shift").ToArray());

    // Job 6
    [Fact]
    public void SpawnKeyDispensesTheChainWithTheFuseAndChargesEachBomb()
    {
        Start("Green Gulch", money: 25, rank: 1);
        Play.Do("key f2", "key f3", "key f4", "key 2");
        Modified("key 4");
        Play.Do("key space", "wait 1.2");
        Assert.Equal(2, Bombs.Length);
        Assert.All(Bombs, b => Assert.Equal(4, b.GetComponent<Dynamite>().Fuse_Time));
        Assert.Equal(5, PlayerPrefs.GetInt("money"));   // two sticks of 10; Litterbug and WARP stay locked
        Modified("key r");   // clearing the bombs refunds them by their clone names
        Assert.Equal(25, PlayerPrefs.GetInt("money"));
    }

    // Job 7
    [Fact]
    public void BreakingTheLastOreShowsVictorySavesTheLevelAndRanksUp()
    {
        Start("Green Gulch");
        Play.Do("key space", "wait 1.5");
        Assert.NotNull(Drawn(d => d.Text == "SCORE: 200"));
        Assert.Equal(0, PlayerPrefs.GetInt("Green Gulchbeat"));
        Play.Do("key space", "wait 6");
        Assert.NotNull(Drawn(d => d.Text == "*New Highscore!*"));
        Assert.NotNull(Drawn(d => d.Text == "RANK UP!"));
        Assert.Equal(1, PlayerPrefs.GetInt("Green Gulchbeat"));
        Assert.Equal("The Cork", PlayerPrefs.GetString("demo_Continue_level"));
        Press("GUIVictory_next");
        Assert.NotNull(Drawn(d => d.Text == "Rank 1 Unlocks"));
        Assert.NotNull(Drawn(d => d.Text == "Dynamite Wheel owned"));
        Press("GUIVictory_next");
        Assert.Equal("The Cork", Play.Scene);
    }

    // Job 8
    [Fact]
    public void DynamiteSpendsAStickPerOreWhileLitterbugWarpAndUpgradesStayLocked()
    {
        Start("Green Gulch", money: 10, rank: 3);   // Litterbug and WARP are for sale, not bought
        Play.Do("key f3", "key f4", "key b");
        Assert.NotNull(Drawn(d => d.Kind == "Box" && d.Text == "Litterbug locked"));
        Assert.NotNull(Drawn(d => d.Kind == "Box" && d.Text == "WARP Drum locked"));
        Play.Do("key f2", "key space", "wait 1.6");
        var dynamite = GameObject.Find("Dynamite(Clone)").transform;
        Assert.Equal(4, dynamite.GetComponent<Dynamite>().sticks);
        Assert.Null(dynamite.Find("Arm_offset/rotation/Stick5"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Ore"));
        var upgrades = dynamite.Find("upgrades");
        for (int i = 0; i < upgrades.childCount; i++) Assert.False(upgrades.GetChild(i).gameObject.activeSelf);
    }

    // Job 9
    [Fact]
    public void OldestBombShowsTheRedFuseAndTheLaterOfTwoTouchingBombsGoesOff()
    {
        Start("Green Gulch");
        Place("blockade", 0, -4);   // under the dispenser, above the ore
        Play.Do("key 2", "key space", "wait 1.15");
        var (first, second) = (Bombs[0].transform, Bombs[1].transform);
        Assert.True(first.Find("redfuse").gameObject.activeSelf);
        Assert.False(second.Find("redfuse").gameObject.activeSelf);
        Play.Do("wait 1");
        Assert.Equal(new[] { first.gameObject }, Bombs);
    }

    // Job 10
    [Fact]
    public void RightClickOnAFreeCellPlacesARampFromStockThatDragsMirrorsAndDeletes()
    {
        Start("Green Gulch");
        Place("ramp", -4, -3);
        var ramp = GameObject.Find("ramp_prefab(Clone)").transform;
        Assert.Equal(new Vector3(-4, -3, 800), ramp.position);
        Assert.Equal(1, Level.rampStock);
        var from = Camera.main.WorldToScreenPoint(new Vector3(-3.8f, -2.8f, 800));
        Play.Do(Invariant($"drag {from.x} {Screen.height - from.y} {from.x - 120} {Screen.height - from.y}"), "wait 0.3");
        Assert.Equal(new Vector3(-6, -3, 800), ramp.position);
        float depth = ramp.localScale.z;
        At("rclick", -5.8f, -2.8f);
        Assert.Equal(-depth, ramp.localScale.z);
        Modified(Invariant($"rclick {from.x - 120} {Screen.height - from.y}"));
        Play.Do("frames 1");
        Assert.Null(GameObject.Find("ramp_prefab(Clone)"));
        Assert.Equal(2, Level.rampStock);
    }

    // Job 11
    [Fact]
    public void ToggledMagnetHoldsAFallingBombUntilClickedOff()
    {
        Start("Green Gulch");
        Place("magnet", 0, -3);
        var magnet = GameObject.Find("magnet_prefab(Clone)").transform;
        Play.Do("key t", "key space", "wait 1.5");
        var bomb = Bombs[0].transform;
        Assert.Equal(magnet, bomb.parent);
        At("click", 0.2f, -2.8f);
        Assert.Null(bomb.parent);
    }

    // Job 12
    [Fact]
    public void KeysPanWithinTheLevelAndZoom()
    {
        Start("Green Gulch");
        var camera = Camera.main;
        Play.Do("key =");
        Assert.Equal(5, camera.orthographicSize);
        Play.Do("down d", "wait 1", "up d");
        Assert.Equal(Level.maxX, camera.transform.position.x + camera.orthographicSize * camera.aspect, 1);
        Play.Do("scroll -1");
        Assert.Equal(5.2f, camera.orthographicSize, 3);
    }

    // Job 13
    [Fact]
    public void HotkeysSkipTracksSetVolumeLockToolsClearBombsAndSpeedUp()
    {
        Start("Green Gulch");
        Play.Do("wait 1.5");
        var music = GameObject.Find("Jukebox_prefab").GetComponent<AudioSource>();
        var track = music.clip;
        Play.Do("key m", "key [");
        Assert.NotEqual(track, music.clip);
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("Music_Volume"), 3);
        Play.Do("key space", "wait 1.1");
        Assert.NotNull(Drawn(d => d.Text == "TOOLS LOCKED"));
        Modified("key r");
        Play.Do("frames 1");
        Assert.Empty(Bombs);
        Play.Do("key .");
        Assert.Equal(2, Time.timeScale);
        Assert.NotNull(Drawn(d => d.Text == "Game Speed: 2x"));
    }

    // Job 15
    [Fact]
    public void EscapePausesWithOptionsAndQuitGoesToTheDemoMenu()
    {
        Start("Green Gulch");
        Play.Do("key escape");
        Assert.Equal(0, Time.timeScale);
        Press("GUIPause_options");
        Assert.NotNull(Drawn(d => d.Text == "Keybindings"));
        Press("menu_back");
        Press("GUIPause_resume");
        Assert.Equal(1, Time.timeScale);
        Play.Do("key escape");
        Press("GUIPause_quit");
        Assert.Equal("demo_main_menu", Play.Scene);
    }

    // Job 16
    [Fact]
    public void OreFallingOutOfTheLevelIsLostAndTheLastOneFails()
    {
        Start("The Cork");
        Play.Do("key space", "wait 5");   // the upper sapphire frees the amethyst, which falls down the shaft
        Assert.NotNull(Drawn(d => d.Text == "Ore Lost"));
        Start("The Cork");
        Play.Do("key space", "wait 1.2", "key space", "wait 5");   // the lower sapphire goes before the amethyst is out
        Assert.NotNull(Drawn(d => d.Style == "GUIFail_restart"));
        Assert.Equal(0, PlayerPrefs.GetInt("The Corkbeat"));
    }

    // Job 17
    [Fact]
    public void UpgradeKeySlidesInTheDemoCoverAndOut()
    {
        Start("Green Gulch");
        Play.Do("key tab", "wait 1");
        Assert.Equal(0, Drawn(d => d.Style == "demo_upgrades_cover").Rect.x, 0);
        Assert.Null(Drawn(d => d.Style == "GUIUpgrade_item"));
        Play.Do("key tab", "wait 1");
        Assert.Null(Drawn(d => d.Style == "demo_upgrades_cover"));
        Assert.Equal(1, Time.timeScale);
    }

    // Issue 7, mend 5: a broken ore shows the "+$" it earns.
    [Fact]
    public void BrokenOreShowsTheCashItEarns()
    {
        Start("Green Gulch");
        Play.Do("key space", "wait 1.5");
        Assert.NotNull(Drawn(d => d.Text == "+$20"));
    }

    // Issue 7, mend 6: a WARP drum that leaves the lava cools off instead of going off.
    [Fact]
    public void WarpDrumLeavingLavaDoesNotBlowUp()
    {
        Start("Green Gulch");
        var lava = Scenes.Make("Lava", new Vector3(-6, 0, 800), typeof(Water_Properties));
        Scenes.Make(lava, "WaterIdle", Vector3.zero);
        Scenes.Make(lava, "WaterCurrents", Vector3.zero);
        Scenes.Box(lava, "LavaMask", Vector3.zero, new Vector3(3, 3, 1), true);
        var drum = (GameObject)UnityEngine.Object.Instantiate(Scenes.warpPrefab, new Vector3(-6, 0, 800), Quaternion.identity);
        (drum.GetComponent<WARP_Drum>().Fuse_Time, drum.rigidbody.isKinematic) = (20, true);
        Play.Do("wait 1");
        drum.transform.position = new Vector3(-6, -4, 800);
        Play.Do("wait 3");
        Assert.True(drum);
    }

    // Issue 7, mend 7: closing the purchase dialog drops that purchase, so a later confirm buys once.
    [Fact]
    public void ClosedHintDialogDoesNotBuyAgainOnTheNextConfirm()
    {
        Start("Green Gulch", money: 500);
        Play.Do("key q", "key tab", "key q");
        Press("GUIDialog_confirm");
        Play.Do("frames 2");
        Assert.Equal(300, PlayerPrefs.GetInt("money"));
    }

    // Issue 7, mend 8: reopening the pause options keeps one wheel loop, so a notch scrolls the page once.
    [Fact]
    public void ReopenedPauseOptionsScrollOncePerNotch()
    {
        Start("Green Gulch");
        Play.Do("key escape");
        Press("GUIPause_options");
        Press("menu_back");
        Press("GUIPause_options");
        float top = Drawn(d => d.Text == "Keybindings").Rect.y;
        Play.Do("scroll -5");
        Assert.Equal(top - 100, Drawn(d => d.Text == "Keybindings").Rect.y, 1);
    }
}
