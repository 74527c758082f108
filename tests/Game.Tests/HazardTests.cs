// Jobs 14, 18-21, 23 and 24 (hints, tutorial, hazards, ambience, music, dev mode, trailer rig), played through
// example/ with a player's input. The levels' liquids lie under the ore, so the third bomb of a chain of three,
// falling past the two ores the first two break, lands in them.
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using static System.FormattableString;

public class HazardTests
{
    static Bomb_Default LastBomb => GameObject.FindGameObjectsWithTag("Bomb").Last().GetComponent<Bomb_Default>();

    // Job 14
    [Fact]
    public void BoughtHintsShowTheirBeaconsOnceAndAClickRevealsTheText()
    {
        Level("Green Gulch", money: 250);
        Do("key q", "click GUIDialog_confirm");
        Assert.Equal(50, PlayerPrefs.GetInt("money"));
        var hint = GameObject.Find("Hint_Ore").GetComponent<Hint>();
        Assert.Null(GameObject.Find("Hint_Pool"));
        Do("click " + At(hint.transform.position));
        Assert.True(hint.content.activeSelf);
        Assert.NotNull(GameObject.Find("Hint_Pool"));
        Do("key q", "key q");   // hidden, then shown again without a second charge
        Assert.NotNull(GameObject.Find("Hint_Ore"));
        Assert.Equal(50, PlayerPrefs.GetInt("money"));
    }

    // Job 18
    [Fact]
    public void TutorialGuidesThroughItsStagesAndPopUpsUntilSwitchedOffInOptions()
    {
        Start("Green Gulch");
        Do("frames 2");
        Assert.NotNull(Drawn(d => d.Style == "introPlate"));
        Do("click introContinue", "frames 1");
        Assert.NotNull(Drawn(d => d.Style == "oreCircle"));
        Do("click " + At(GameObject.Find("Popup_Dispenser").transform.position));
        Assert.Null(GameObject.Find("Popup_Dispenser"));
        Assert.NotNull(GameObject.Find("Popup_Ore"));
        Do("click blueContinue", "frames 1");   // one Continue moves the sequence on to the next stage
        Assert.Contains("Moving to stage 3", Printed);

        Do("load options_menu", "wait 2.5", "scroll -5", "wait 0.5");
        var label = Drawn(d => d.Text == "Enable Tutorial");
        var toggle = Drawn(d => d.Kind == "Toggle" && d.Rect.y == label.Rect.y);
        Do(Invariant($"click {toggle.Rect.x + toggle.Rect.width / 2} {toggle.Rect.y + toggle.Rect.height / 2}"));
        Assert.Equal(0, PlayerPrefs.GetInt("tutorial", 1));
        Do("load Green Gulch", "frames 2");
        Assert.Null(Drawn(d => d.Style == "introPlate"));
        Assert.Null(GameObject.Find("Tutorial"));
        Assert.Null(GameObject.Find("Popup_Dispenser"));
    }

    // Job 19
    [Fact]
    public void BombFallingInThePoolLosesItsFuseAndDriftsWithTheCurrent()
    {
        Level("Green Gulch");
        Do("key 3", "key space", "wait 3.2");
        var bomb = LastBomb;
        Assert.True(bomb.transform.position.y > 3.5f);   // below the water's surface
        Assert.False(bomb.fuse_lit);
        Assert.Equal(4, bomb.rigidbody.drag);
        Assert.True(bomb.transform.position.x > 0);
    }

    // Job 19: lava heats a bomb, and with the last ore gone The Cork's ending drops the plug out of the level and
    // raises the lava before the victory panel comes down.
    [Fact]
    public void BombInLavaHeatsUpAndTheLastOrePlaysTheCorkEndingBeforeVictory()
    {
        Level("The Cork");
        var lava = GameObject.Find("Lava").transform;
        Do("key space", "wait 5", "key 2", "key space", "wait 3");   // the amethyst is lost, then the last sapphire breaks
        var bomb = LastBomb;
        Assert.True(bomb.transform.Find("heat_emmisive").gameObject.activeSelf);
        Assert.False(bomb.fuse_lit);
        for (int i = 0; i < 900 && Drawn(d => d.Style == "GUIVictory_top_plate" && d.Rect.y >= 0) == null; i++) Do("frames 1");
        Assert.Null(GameObject.Find("Cork_Plug"));
        Assert.True(lava.localScale.y > 2);
    }

    // Job 19's rule: a waterproof bomb (the upgrade unlocked by the test's own prefs) keeps its fuse in water.
    [Fact]
    public void WaterproofBombKeepsItsFuseInThePoolAndBubbles()
    {
        Level("Green Gulch");
        PlayerPrefs.SetString("upgradesForBombType0", "waterproof");
        Do("key 3", "key space", "wait 3.2");
        var bomb = LastBomb;
        Assert.True(bomb.fuse_lit);
        Assert.True(bomb.transform.Find("bubbles").gameObject.activeSelf);
    }

    // Job 19's rule: a bomb left in lava goes off after a while, though lava put its fuse out.
    [Fact]
    public void BombLeftInLavaGoesOffThoughItsFuseIsOut()
    {
        Level("The Cork");
        PlayerPrefs.SetInt("devMode", 1);
        var lower = GameObject.FindGameObjectsWithTag("Ore").First(o => o.transform.position.y == 1).transform;
        Do("key e", "drag " + At(lower.position) + " " + At(new Vector3(-3, 1, 800)), "key e");   // out of the bombs' way
        Do("key 2", "key space", "wait 3.5");
        Assert.False(LastBomb.fuse_lit);
        Assert.True(LastBomb.transform.position.y > 6);
        Do("wait 2");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bomb"));

        // Two bombs resting side by side on a bridge, with the fire vent dragged over both at once: it stays lit.
        Level("The Cork");
        PlayerPrefs.SetInt("devMode", 1);
        var vent = GameObject.Find("Fire_Vent").transform;
        Do("rclick " + At(new Vector3(0.2f, -4.8f, 800)), "wait 0.5", "click bridgeGUI", "key space", "wait 1.5");
        var first = LastBomb.transform.position;
        Do("key e", "drag " + At(first) + " " + At(first + new Vector3(-1, 0, 0)), "key e", "key space", "wait 1.5");
        Do("key e", "drag " + At(vent.position) + " " + At(first + new Vector3(-0.5f, 0, 0)), "key e", "wait 1");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Bomb").Length);
        Assert.True(vent.GetComponent<VentBurn>().Flame.activeSelf);
    }

    // Job 19: a bomb that strikes the idol off its centre turns the dial, and the turn raises its hands.
    [Fact]
    public void BombStrikingTheIdolsEdgeTurnsItAndRaisesItsHands()
    {
        Level("The Cork");
        PlayerPrefs.SetInt("devMode", 1);
        var (idol, hands) = (GameObject.Find("Idol").transform, GameObject.Find("Idol_Hands").transform);
        Do("key e", "drag " + At(idol.position) + " " + At(new Vector3(0.5f, -5.5f, 800)), "key e");   // its left edge under the dispenser
        Assert.Equal(2, hands.position.y, 1);
        Do("key space", "wait 3");   // the hands sink back at drop_rate a second while the dial turns
        Assert.NotEqual(0, idol.eulerAngles.z, 1);
        Assert.True(hands.position.y < 1);   // up the screen
    }

    // Job 20
    [Fact]
    public void LightsComeOnInTurnDripsFallAndTheWaterfallFollowsTheEffectsVolume()
    {
        Level("Green Gulch");
        Do("frames 1");
        Assert.Null(GameObject.Find("Light_Left"));
        Do("wait 0.6");
        Assert.NotNull(GameObject.Find("Light_Left"));
        Assert.Null(GameObject.Find("Light_Right"));
        Do("wait 4");
        Assert.NotNull(GameObject.Find("Light_Right"));
        Assert.NotNull(GameObject.Find("drip(Clone)"));
        var waterfall = GameObject.Find("Waterfall").GetComponent<AudioSource>();
        Assert.Equal(0.8f, waterfall.volume, 3);
        Do("down left shift", "key [", "up left shift", "wait 0.6");
        Assert.Equal(0.7f, waterfall.volume, 3);   // effects at 0.9, less the waterfall's 0.2
    }

    // Job 21
    [Fact]
    public void JukeboxPlaysARandomTrackAfterTheLightsAndSkipsToADifferentOne()
    {
        Level("Green Gulch");
        var jukebox = GameObject.FindWithTag("Jukebox");
        var source = jukebox.GetComponent<AudioSource>();
        Do("wait 0.8");
        Assert.False(source.isPlaying);   // the lights take a second
        Do("wait 0.4");
        Assert.True(source.isPlaying);
        Assert.Contains(source.clip, jukebox.GetComponent<Jukebox>().music_tracks);
        for (int i = 0; i < 5; i++)
        {
            var before = source.clip;
            Do("key m");
            Assert.NotEqual(before, source.clip);
        }
        Do("key [");
        Assert.Equal(0.9f, source.volume, 3);
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("Music_Volume"), 3);
        var playing = source.clip;
        Do("wait 61");   // a track ends and another begins
        Assert.NotEqual(playing, source.clip);
        Assert.True(source.isPlaying);
    }

    // Job 23
    [Fact]
    public void DevCodeInOptionsUnlocksTheEditorCheatsAndBuilderPalette()
    {
        Start("options_menu");
        Do("wait 2.5", "type kinetix");
        Assert.Equal(1, PlayerPrefs.GetInt("devMode"));
        PlayerPrefs.SetInt("tutorial", 0);
        Do("load Green Gulch", "move 640 360", "key e");
        Assert.NotNull(Drawn(d => d.Text == "EDITOR MODE ACTIVE"));
        var ruby = GameObject.FindGameObjectsWithTag("Ore")[0].transform;
        Do("drag " + At(ruby.position) + " " + At(new Vector3(4, -1, 800)), "wait 0.5");
        Assert.Equal(new Vector3(4, -1, 800), ruby.position);
        var grid = Camera.main.GetComponent<Grid>();
        var cells = (bool[])grid.validGrid.Clone();
        Do("key g", "down d", "wait 2", "up d");   // the grid's cells end half a unit short of the level's right edge, which now ends the view
        Do("drag " + At(new Vector3(10.7f, 2.7f, 800)) + " " + At(new Vector3(11.9f, 2.7f, 800)), "click " + At(new Vector3(11.9f, 3.7f, 800)));
        Assert.Equal(2, cells.Where((free, i) => free != grid.validGrid[i]).Count());   // only the two cells inside the grid toggle
        Do("down `", "key c", "up `");
        Assert.Equal(100, PlayerPrefs.GetInt("money"));

        Do("load level_builder", "frames 1", "click ^^", "move 640 360");
        var rock = Drawn(d => d.Kind == "RepeatButton" && d.Text == "rockcap01").Rect;
        Do(Invariant($"click {rock.x + 2} {rock.y + 2}"));
        Assert.NotNull(GameObject.Find("rock(Clone)"));
    }

    // Job 24
    [Fact]
    public void TrailerRigFloatsOneBombTurnsOneIntoALitterbugAndLeavesItsCamera()
    {
        Level("The Cork");
        var angel = GameObject.Find("Angel_Bomb").transform;
        Do("wait 5.2");
        Assert.True(angel.position.y < -7);   // rising up the screen
        Assert.Null(GameObject.Find("Timer_Bomb"));
        Assert.NotNull(GameObject.Find("Litterbug_decoy(Clone)"));
        Do("wait 5");
        Assert.Null(GameObject.Find("Trailer_Rig"));
        Assert.Null(GameObject.Find("Camera").transform.parent);
    }
}
