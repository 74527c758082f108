// Jobs 6-13 and 15-17 (the levels), played through example/ with a player's input. Screen points are where the
// main camera shows a world point of the play plane (z 800).
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    static GameObject[] Bombs => GameObject.FindGameObjectsWithTag("Bomb");
    static Level_Properties Properties => Camera.main.GetComponent<Level_Properties>();

    /// <summary>Right click on the cell at (x, y), then the tool's button of the radial menu.</summary>
    static void Place(string tool, float x, float y)
    {
        Do("rclick " + At(new Vector3(x + 0.2f, y + 0.2f, 800)), "wait 0.5", "click " + tool + "GUI", "wait 0.3");
    }

    static void Modified(params string[] commands) => Do(new[] { "down left shift" }.Concat(commands).Append("up left shift").ToArray());

    // Job 6
    [Fact]
    public void SpawnKeyDispensesTheChainWithTheFuseAndChargesEachBomb()
    {
        Level("Green Gulch", money: 25, rank: 1);
        Do("key f2", "key f3", "key f4", "key 3");
        Modified("key 4");
        Do("key space", "wait 0.7");
        Assert.NotNull(Drawn(d => d.Style == "HUDScore2" && d.Text == "$15"));   // the HUD shows each payment
        Do("wait 1");
        Assert.Equal(2, Bombs.Length);   // the chain of three stops at the bomb the money does not cover
        Assert.All(Bombs, b => Assert.Equal(4, b.GetComponent<Dynamite>().Fuse_Time));
        Assert.Equal(5, PlayerPrefs.GetInt("money"));   // two sticks of 10; Litterbug and WARP stay locked
        Assert.Equal(new[] { 4, 5 }, Bombs.Select(b => b.GetComponent<Dynamite>().sticks));   // the first has broken an ore
        Modified("key r");   // clearing the bombs refunds them by their clone names, a wheel only while it is full
        Assert.Equal(15, PlayerPrefs.GetInt("money"));
    }

    // Job 7
    [Fact]
    public void BreakingTheLastOreShowsVictorySavesTheLevelAndRanksUp()
    {
        Level("Green Gulch");
        var ruby = GameObject.FindGameObjectsWithTag("Ore")[0].transform;
        Do("move " + At(ruby.position), "frames 5");   // pointing at an ore shows its worth
        Assert.Equal("$20", GameObject.Find("HoverText").transform.Find("score").GetComponent<TextMesh>().text);
        Do("move 640 360", "frames 5");
        Assert.Null(GameObject.Find("HoverText"));
        Do("key space", "wait 1.5");
        Assert.NotNull(Drawn(d => d.Text == "SCORE: 200"));
        Assert.NotNull(Drawn(d => d.Text == "+$20"));   // the cash a broken ore earns
        Assert.Equal(0, PlayerPrefs.GetInt("Green Gulchbeat"));
        Do("key space", "wait 6");
        Assert.Equal(0, Time.timeScale);   // the victory fade stops the level within its 0.75 s
        Assert.NotNull(Drawn(d => d.Text == "*New Highscore!*"));
        Assert.NotNull(Drawn(d => d.Text == "RANK UP!"));
        Assert.Equal(1, PlayerPrefs.GetInt("Green Gulchbeat"));
        Assert.Equal("The Cork", PlayerPrefs.GetString("demo_Continue_level"));
        Do("click GUIVictory_next");
        Assert.NotNull(Drawn(d => d.Text == "Rank 1 Unlocks"));
        Assert.NotNull(Drawn(d => d.Text == "Dynamite Wheel owned"));
        Do("click GUIVictory_next");
        Assert.Equal("The Cork", Scene);
    }

    // Job 8
    [Fact]
    public void DynamiteSpendsAStickPerOreWhileLitterbugWarpAndUpgradesStayLocked()
    {
        Level("Green Gulch", money: 10, rank: 3);   // Litterbug and WARP are for sale, not bought
        Do("key f3", "key f4", "key b");
        Assert.NotNull(Drawn(d => d.Kind == "Box" && d.Text == "Litterbug locked"));
        Assert.NotNull(Drawn(d => d.Kind == "Box" && d.Text == "WARP Drum locked"));
        Do("key f2", "key space", "wait 1.6");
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
        Level("Green Gulch");
        Place("blockade", 0, -4);   // under the dispenser, above the ore
        Do("key 2", "key space", "wait 1.15");
        var (first, second) = (Bombs[0].transform, Bombs[1].transform);
        Assert.True(first.Find("redfuse").gameObject.activeSelf);
        Assert.False(second.Find("redfuse").gameObject.activeSelf);
        Do("wait 1");
        Assert.Equal(new[] { first.gameObject }, Bombs);
    }

    // Job 10
    [Fact]
    public void RightClickOnAFreeCellPlacesARampFromStockThatDragsMirrorsAndDeletes()
    {
        Level("Green Gulch");
        Place("ramp", -4, -3);
        var ramp = GameObject.Find("ramp_prefab(Clone)").transform;
        Assert.Equal(new Vector3(-4, -3, 800), ramp.position);
        Assert.Equal(1, Properties.rampStock);
        var (from, to) = (At(new Vector3(-3.8f, -2.8f, 800)), At(new Vector3(-5.8f, -2.8f, 800)));
        Do("drag " + from + " " + to, "wait 0.3");
        Assert.Equal(new Vector3(-6, -3, 800), ramp.position);
        float depth = ramp.localScale.z;
        Do("rclick " + to);
        Assert.Equal(-depth, ramp.localScale.z);
        ramp.gameObject.tag = "Placed";   // a tool the level was built with turns the same way and keeps its cell
        Do("rclick " + to);
        Assert.Equal(depth, ramp.localScale.z);
        Modified("rclick " + to);
        Do("frames 1");
        Assert.Null(GameObject.Find("ramp_prefab(Clone)"));
        Assert.Equal(2, Properties.rampStock);
    }

    // Job 11
    [Fact]
    public void ToggledMagnetHoldsAFallingBombUntilClickedOff()
    {
        Level("Green Gulch");
        Place("magnet", 0, -3);
        var magnet = GameObject.Find("magnet_prefab(Clone)").transform;
        Do("key t", "key space", "wait 1.5");
        var bomb = Bombs[0].transform;
        Assert.Equal(magnet, bomb.parent);
        Do("click " + At(new Vector3(0.2f, -2.8f, 800)));
        Assert.Null(bomb.parent);
        // A right click on the magnet gives it back its state on release; later right releases leave it as it is.
        var trigger = magnet.Find("magnet_trigger").GetComponent<Magnet_Trigger>();
        Do("click " + At(new Vector3(0.2f, -2.8f, 800)), "rclick " + At(new Vector3(0.2f, -2.8f, 800)));
        Assert.True(trigger.magnet_active);
        Do("click " + At(new Vector3(0.2f, -2.8f, 800)), "rclick " + At(new Vector3(-4.8f, -2.8f, 800)));
        Assert.False(trigger.magnet_active);
    }

    // Job 12
    [Fact]
    public void KeysPanWithinTheLevelAndZoom()
    {
        Level("Green Gulch");
        var camera = Camera.main;
        Do("key =");
        Assert.Equal(5, camera.orthographicSize);
        Do("down d", "wait 1", "up d");
        Assert.Equal(Properties.maxX, camera.transform.position.x + camera.orthographicSize * camera.aspect, 1);
        Do("scroll -1");
        Assert.Equal(5.2f, camera.orthographicSize, 3);
        var parallax = GameObject.Find("Parallax Camera").GetComponent<Camera>();
        foreach (var (step, size) in new[] { ("scroll -20", 6f), ("scroll 40", 3f), ("scroll -40", 6f), ("key =", 5f), ("scroll 20", 3f) })
        {
            Do(step);   // a step past either end of the zoom stops there, and the depth-1.5 layer follows half the zoom
            Assert.Equal(size, camera.orthographicSize, 3);
            Assert.Equal(5 + size / 2, parallax.orthographicSize, 3);
        }
    }

    // Job 13
    [Fact]
    public void HotkeysSkipTracksSetVolumeLockToolsClearBombsAndSpeedUp()
    {
        Level("Green Gulch");
        Do("wait 1.5");
        var music = GameObject.Find("Jukebox_prefab").GetComponent<AudioSource>();
        var track = music.clip;
        Do("key m", "key [");
        Assert.NotEqual(track, music.clip);
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("Music_Volume"), 3);
        Do("key space", "wait 1.1");
        Assert.NotNull(Drawn(d => d.Text == "TOOLS LOCKED"));
        Modified("key r");
        Do("frames 1");
        Assert.Empty(Bombs);
        Do("key .");
        Assert.Equal(2, Time.timeScale);
        Assert.NotNull(Drawn(d => d.Text == "Game Speed: 2x"));
        Start("Green Gulch");   // a replay after a best of 200 banked its 20 xp: the rank bar shows 20 of rank 1's 40
        PlayerPrefs.SetInt("Green Gulchscore", 200);
        PlayerPrefs.SetInt("xp", 20);
        Do("move 1056 690", "frames 2");
        Assert.NotNull(Drawn(d => d.Style == "HUDxp2" && d.Text == "50%"));
    }

    // Job 15
    [Fact]
    public void EscapePausesWithOptionsAndQuitGoesToTheDemoMenu()
    {
        Level("Green Gulch");
        Do("key escape");
        Assert.Equal(0, Time.timeScale);
        Do("click GUIPause_options");
        Assert.NotNull(Drawn(d => d.Text == "Keybindings"));
        Do("click Keybindings", "click space", "type Q");   // the key page binds a shifted letter by its key name
        Assert.Equal("q", PlayerPrefs.GetString("spawnBombKey"));
        Do("click Back to Options", "click menu_back");
        Do("click GUIPause_resume");
        Assert.Equal(1, Time.timeScale);
        Do("key escape");
        Do("click GUIPause_quit");
        Assert.Equal("demo_main_menu", Scene);
    }

    // Job 16
    [Fact]
    public void OreFallingOutOfTheLevelIsLostAndTheLastOneFails()
    {
        Level("The Cork");
        Do("key space", "wait 5");   // the upper sapphire frees the amethyst, which falls down the shaft
        Assert.NotNull(Drawn(d => d.Text == "Ore Lost"));
        Level("The Cork");
        Do("key space", "wait 1.2", "key space", "wait 5");   // the lower sapphire goes before the amethyst is out
        Assert.NotNull(Drawn(d => d.Style == "GUIFail_restart"));
        Assert.Equal(0, PlayerPrefs.GetInt("The Corkbeat"));
    }

    // Job 17
    [Fact]
    public void UpgradeKeySlidesInTheDemoCoverAndOut()
    {
        Level("Green Gulch");
        Do("key tab", "wait 1");
        Assert.Equal(0, Drawn(d => d.Style == "demo_upgrades_cover").Rect.x, 0);
        Assert.Null(Drawn(d => d.Style == "GUIUpgrade_item"));
        Do("key tab", "wait 1");
        Assert.Null(Drawn(d => d.Style == "demo_upgrades_cover"));
        Assert.Equal(1, Time.timeScale);
    }

    // A WARP drum that leaves the lava cools off instead of going off.
    [Fact]
    public void WarpDrumLeavingLavaDoesNotBlowUp()
    {
        Level("Green Gulch");
        var lava = Scenes.Make("Lava", new Vector3(-6, 0, 800), typeof(Water_Properties));
        Scenes.Make(lava, "WaterIdle", Vector3.zero);
        Scenes.Make(lava, "WaterCurrents", Vector3.zero);
        Scenes.Box(lava, "LavaMask", Vector3.zero, new Vector3(3, 3, 1), true);
        var drum = (GameObject)UnityEngine.Object.Instantiate(Scenes.warpPrefab, new Vector3(-6, 0, 800), Quaternion.identity);
        (drum.GetComponent<WARP_Drum>().Fuse_Time, drum.rigidbody.isKinematic) = (20, true);
        Do("wait 1");
        drum.transform.position = new Vector3(-6, -4, 800);
        Do("wait 3");
        Assert.True(drum);

        // A drum whose warble has begun stops shaking the ore once the pool puts its fuse out.
        var ruby = GameObject.FindGameObjectsWithTag("Ore")[1].transform;
        drum = (GameObject)UnityEngine.Object.Instantiate(Scenes.warpPrefab, new Vector3(-3, 0.5f, 800), Quaternion.identity);
        (drum.GetComponent<WARP_Drum>().Fuse_Time, drum.rigidbody.isKinematic) = (4, true);
        Do("wait 1.5");
        drum.transform.position = new Vector3(-3, 4.25f, 800);
        Do("wait 1");
        var at = ruby.position;
        Do("wait 1");
        Assert.Equal(at, ruby.position);
    }

    // Closing the purchase dialog drops that purchase, so a later confirm buys once.
    [Fact]
    public void ClosedHintDialogDoesNotBuyAgainOnTheNextConfirm()
    {
        Level("Green Gulch", money: 500);
        Do("key q", "key tab", "key q");
        Do("click GUIDialog_confirm");
        Do("frames 2");
        Assert.Equal(300, PlayerPrefs.GetInt("money"));
    }

    // Reopening the pause options keeps one wheel loop, so a notch scrolls the page once.
    [Fact]
    public void ReopenedPauseOptionsScrollOncePerNotch()
    {
        Level("Green Gulch");
        Do("key escape");
        Do("click GUIPause_options");
        Do("click menu_back");
        Do("click GUIPause_options");
        float top = Drawn(d => d.Text == "Keybindings").Rect.y;
        Do("scroll -5");
        Assert.Equal(top - 100, Drawn(d => d.Text == "Keybindings").Rect.y, 1);
    }
}
