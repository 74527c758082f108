// The stand-in's rays from the mouse and its clips that end, under the game's scripts, in small scenes built here.
using System;
using UnityEngine;
using Xunit;

public class PhysicsTests
{
    /// <summary>Loads a scene with the Manager and a camera facing the play plane (z 800), and what build adds.</summary>
    static void Load(Action build)
    {
        UnityHost.Reset();
        UnityHost.AddScene("x", () =>
        {
            new GameObject("Manager") { tag = "Manager" }.AddComponent<AudioSource>();
            var camera = new GameObject("Camera") { tag = "MainCamera" };
            camera.transform.position = new Vector3(0, 0, 820);
            camera.transform.rotation = Quaternion.Euler(0, 180, 0);
            camera.AddComponent<Camera>();
            build();
        });
        UnityHost.LoadScene("x");
    }

    [Fact]
    public void PointingAtAnOreShowsItsWorthUntilThePointerLeaves()
    {
        GameObject ore = null;
        Load(() =>
        {
            ore = new GameObject("ore") { tag = "Ore" };
            ore.AddComponent<Collider>();
            var script = ore.AddComponent<Ore>();
            (script.point_value, script.break_sounds) = (200, new[] { new AudioClip("break", 1) });
            var hover = new GameObject("HoverText");
            hover.transform.parent = ore.transform;
            var score = new GameObject("score");
            score.transform.parent = hover.transform;
            score.AddComponent<TextMesh>();
            hover.SetActive(false);
            ore.transform.position = new Vector3(2, 1, 800);
        });
        var p = Camera.main.WorldToScreenPoint(ore.transform.position);
        UnityHost.MouseMove(p.x, Screen.height - p.y);
        UnityHost.Frames(5);
        var shown = GameObject.Find("HoverText");
        Assert.Equal(new Vector3(2, 1, 801), shown.transform.position);
        Assert.Equal("$20", shown.transform.Find("score").GetComponent<TextMesh>().text);
        UnityHost.MouseMove(p.x + 100, Screen.height - p.y);
        UnityHost.Frames(5);
        Assert.Null(GameObject.Find("HoverText"));
    }

    [Fact]
    public void MusicGoesOnToAnotherTrackWhenOneEnds()
    {
        AudioSource music = null;
        Load(() =>
        {
            var jukebox = new GameObject("Jukebox_prefab") { tag = "Jukebox" };
            music = jukebox.AddComponent<AudioSource>();
            jukebox.AddComponent<Jukebox>().music_tracks = new[] { new AudioClip("track0", 1), new AudioClip("track1", 1) };
        });
        UnityHost.Seconds(0.5f);
        var first = music.clip;
        Assert.True(music.isPlaying);
        Assert.Equal(1, music.volume);   // asked for 100 when no volume is saved
        UnityHost.Seconds(1);
        Assert.NotEqual(first, music.clip);
        Assert.True(music.isPlaying);
    }
}
