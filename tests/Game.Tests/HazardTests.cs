// Jobs 14, 18-21, 23 and 24 (hints, tutorial, hazards, ambience, music, dev mode, trailer rig), played through
// example/ with a player's input. The levels' liquids lie under the ore, so the third bomb of a chain of three,
// falling past the two ores the first two break, lands in them.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static System.FormattableString;

public class HazardTests
{
    static UnityHost.Drawn Drawn(Func<UnityHost.Drawn, bool> match) => UnityHost.DrawnControls.FirstOrDefault(match);

    /// <summary>A level with the tutorial off and the mouse in the middle of the screen.</summary>
    static void Start(string level, int money = 0)
    {
        Play.Start(level);
        PlayerPrefs.SetInt("tutorial", 0);
        PlayerPrefs.SetInt("money", money);
        Play.Do("move 640 360");
    }

    /// <summary>The screen point (GUI pixels) where the main camera shows a world point.</summary>
    static string Screen(Vector3 world)
    {
        var p = Camera.main.WorldToScreenPoint(world);
        return Invariant($"{p.x} {UnityEngine.Screen.height - p.y}");
    }

    static Bomb_Default LastBomb => GameObject.FindGameObjectsWithTag("Bomb").Last().GetComponent<Bomb_Default>();

    // Job 14
    [Fact]
    public void BoughtHintsShowTheirBeaconsOnceAndAClickRevealsTheText()
    {
        Start("Green Gulch", money: 250);
        Play.Do("key q", "click GUIDialog_confirm");
        Assert.Equal(50, PlayerPrefs.GetInt("money"));
        var hint = GameObject.Find("Hint_Ore").GetComponent<Hint>();
        Assert.Null(GameObject.Find("Hint_Pool"));
        Play.Do("click " + Screen(hint.transform.position));
        Assert.True(hint.content.activeSelf);
        Assert.NotNull(GameObject.Find("Hint_Pool"));
        Play.Do("key q", "key q");   // hidden, then shown again without a second charge
        Assert.NotNull(GameObject.Find("Hint_Ore"));
        Assert.Equal(50, PlayerPrefs.GetInt("money"));
    }

    // Job 18
    [Fact]
    public void TutorialGuidesThroughItsStagesAndPopUpsUntilSwitchedOffInOptions()
    {
        Play.Start("Green Gulch");
        Play.Do("frames 2");
        Assert.NotNull(Drawn(d => d.Style == "introPlate"));
        Play.Do("click introContinue", "frames 1");
        Assert.NotNull(Drawn(d => d.Style == "oreCircle"));
        Play.Do("click " + Screen(GameObject.Find("Popup_Dispenser").transform.position));
        Assert.Null(GameObject.Find("Popup_Dispenser"));
        Assert.NotNull(GameObject.Find("Popup_Ore"));

        Play.Do("load options_menu", "wait 2.5", "scroll -5", "wait 0.5");
        var label = Drawn(d => d.Text == "Enable Tutorial");
        var toggle = Drawn(d => d.Kind == "Toggle" && d.Rect.y == label.Rect.y);
        Play.Do(Invariant($"click {toggle.Rect.x + toggle.Rect.width / 2} {toggle.Rect.y + toggle.Rect.height / 2}"));
        Assert.Equal(0, PlayerPrefs.GetInt("tutorial", 1));
        Play.Do("load Green Gulch", "frames 2");
        Assert.Null(Drawn(d => d.Style == "introPlate"));
        Assert.Null(GameObject.Find("Tutorial"));
        Assert.Null(GameObject.Find("Popup_Dispenser"));
    }

    // Job 19
    [Fact]
    public void BombFallingInThePoolLosesItsFuseAndDriftsWithTheCurrent()
    {
        Start("Green Gulch");
        Play.Do("key 3", "key space", "wait 3.2");
        var bomb = LastBomb;
        Assert.True(bomb.transform.position.y > 3.5f);   // below the water's surface
        Assert.False(bomb.fuse_lit);
        Assert.Equal(4, bomb.rigidbody.drag);
        Assert.True(bomb.transform.position.x > 0);
    }

    // Job 19: lava heats a bomb, and with the last ore gone The Cork's ending drops the plug and raises the lava.
    [Fact]
    public void BombInLavaHeatsUpAndTheLastOreStartsTheCorkEnding()
    {
        Start("The Cork");
        var lava = GameObject.Find("Lava").transform;
        Play.Do("key 3", "key space", "wait 6");   // the lost amethyst counts until it leaves the level
        var bomb = LastBomb;
        Assert.True(bomb.transform.Find("heat_emmisive").gameObject.activeSelf);
        Assert.False(bomb.fuse_lit);
        Assert.True(lava.localScale.y > 2);
        Assert.False(GameObject.Find("Cork_Plug").GetComponent<Rigidbody>().isKinematic);
    }

    // Job 19's rule: a waterproof bomb (the upgrade unlocked by the test's own prefs) keeps its fuse in water.
    [Fact]
    public void WaterproofBombKeepsItsFuseInThePoolAndBubbles()
    {
        Start("Green Gulch");
        PlayerPrefs.SetString("upgradesForBombType0", "waterproof");
        Play.Do("key 3", "key space", "wait 3.2");
        var bomb = LastBomb;
        Assert.True(bomb.fuse_lit);
        Assert.True(bomb.transform.Find("bubbles").gameObject.activeSelf);
    }

    // Job 19's rule: a bomb left in lava goes off after a while, though lava put its fuse out.
    [Fact]
    public void BombLeftInLavaGoesOffThoughItsFuseIsOut()
    {
        Start("The Cork");
        PlayerPrefs.SetInt("devMode", 1);
        var lower = GameObject.FindGameObjectsWithTag("Ore").First(o => o.transform.position.y == 1).transform;
        Play.Do("key e", "drag " + Screen(lower.position) + " " + Screen(new Vector3(-3, 1, 800)), "key e");   // out of the bombs' way
        Play.Do("key 2", "key space", "wait 3.5");
        Assert.False(LastBomb.fuse_lit);
        Assert.True(LastBomb.transform.position.y > 6);
        Play.Do("wait 2");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bomb"));
    }

    // Job 20
    [Fact]
    public void LightsComeOnInTurnDripsFallAndTheWaterfallFollowsTheEffectsVolume()
    {
        Start("Green Gulch");
        Play.Do("frames 1");
        Assert.Null(GameObject.Find("Light_Left"));
        Play.Do("wait 0.6");
        Assert.NotNull(GameObject.Find("Light_Left"));
        Assert.Null(GameObject.Find("Light_Right"));
        Play.Do("wait 4");
        Assert.NotNull(GameObject.Find("Light_Right"));
        Assert.NotNull(GameObject.Find("drip(Clone)"));
        var waterfall = GameObject.Find("Waterfall").GetComponent<AudioSource>();
        Assert.Equal(0.8f, waterfall.volume, 3);
        Play.Do("down left shift", "key [", "up left shift", "wait 0.6");
        Assert.Equal(0.7f, waterfall.volume, 3);   // effects at 0.9, less the waterfall's 0.2
    }

    // Job 21
    [Fact]
    public void JukeboxPlaysARandomTrackAfterTheLightsAndSkipsToADifferentOne()
    {
        Start("Green Gulch");
        var jukebox = GameObject.FindWithTag("Jukebox");
        var source = jukebox.GetComponent<AudioSource>();
        Play.Do("wait 0.8");
        Assert.False(source.isPlaying);   // the lights take a second
        Play.Do("wait 0.4");
        Assert.True(source.isPlaying);
        Assert.Contains(source.clip, jukebox.GetComponent<Jukebox>().music_tracks);
        for (int i = 0; i < 5; i++)
        {
            var before = source.clip;
            Play.Do("key m");
            Assert.NotEqual(before, source.clip);
        }
        Play.Do("key [");
        Assert.Equal(0.9f, source.volume, 3);
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("Music_Volume"), 3);
    }

    // Job 23
    [Fact]
    public void DevCodeInOptionsUnlocksTheEditorCheatsAndBuilderPalette()
    {
        Play.Start("options_menu");
        Play.Do("wait 2.5", "type kinetix");
        Assert.Equal(1, PlayerPrefs.GetInt("devMode"));
        PlayerPrefs.SetInt("tutorial", 0);
        Play.Do("load Green Gulch", "move 640 360", "key e");
        Assert.NotNull(Drawn(d => d.Text == "EDITOR MODE ACTIVE"));
        var ruby = GameObject.FindGameObjectsWithTag("Ore")[0].transform;
        Play.Do("drag " + Screen(ruby.position) + " " + Screen(new Vector3(4, -1, 800)), "wait 0.5");
        Assert.Equal(new Vector3(4, -1, 800), ruby.position);
        Play.Do("down `", "key c", "up `");
        Assert.Equal(100, PlayerPrefs.GetInt("money"));

        Play.Do("load level_builder", "frames 1", "click ^^", "move 640 360");
        var rock = Drawn(d => d.Kind == "RepeatButton" && d.Text == "rockcap01").Rect;
        Play.Do(Invariant($"click {rock.x + 2} {rock.y + 2}"));
        Assert.NotNull(GameObject.Find("rock(Clone)"));
    }

    // Job 24
    [Fact]
    public void TrailerRigFloatsOneBombTurnsOneIntoALitterbugAndLeavesItsCamera()
    {
        Start("The Cork");
        var angel = GameObject.Find("Angel_Bomb").transform;
        Play.Do("wait 5.2");
        Assert.True(angel.position.y < -7);   // rising up the screen
        Assert.Null(GameObject.Find("Timer_Bomb"));
        Assert.NotNull(GameObject.Find("Litterbug_decoy(Clone)"));
        Play.Do("wait 5");
        Assert.Null(GameObject.Find("Trailer_Rig"));
        Assert.Null(GameObject.Find("Camera").transform.parent);
    }
}
