// Bombs, water and pop-ups on the stand-in's plain physics, camera and mouse, in small scenes built here.
using System;
using UnityEngine;
using Xunit;

public class PhysicsTests
{
    /// <summary>Loads a scene with the Manager that bombs register with, a camera facing the play plane (z 800)
    /// and what build adds.</summary>
    static void Load(Action build)
    {
        UnityHost.Reset();
        UnityHost.AddScene("x", () =>
        {
            var manager = new GameObject("Manager") { tag = "Manager" };
            manager.AddComponent<AudioSource>();
            manager.AddComponent<Game_Manager>();
            var cam = new GameObject("Camera") { tag = "MainCamera" };
            cam.transform.position = new Vector3(0, 0, 820);
            cam.transform.rotation = Quaternion.Euler(0, 180, 0);
            cam.AddComponent<Camera>();
            cam.AddComponent<Level_Properties>();
            build();
        });
        UnityHost.LoadScene("x");
    }

    static Transform Prefab(string name, params Type[] components)
    {
        var go = UnityHost.Prefab(new GameObject(name));
        foreach (var t in components) go.AddComponent(t);
        return go.transform;
    }

    /// <summary>A plain bomb with the children, sounds and prefabs its Awake, Start and SelfDestruct use.</summary>
    static Bomb_Default Bomb(float x, float y)
    {
        var go = new GameObject("bomb_prefab") { tag = "Bomb" };
        go.AddComponent<Rigidbody>();
        go.AddComponent<Collider>();
        go.AddComponent<Priority>();
        foreach (var child in new[] { "motionblur_white", "whitefuse_glow", "motionblur_red", "redfuse_glow", "trail", "whitefuse", "redfuse", "upgrades", "heat_emmisive" })
            new GameObject(child).transform.parent = go.transform;
        go.transform.Find("trail").gameObject.AddComponent<TrailRenderer>();
        go.transform.position = new Vector3(x, y, 800);
        var bomb = go.AddComponent<Bomb_Default>();
        bomb.impact_tresholds = new float[] { 100, 200, 300 };
        bomb.explode_sounds = bomb.submerged_explode_sounds = new[] { new AudioClip("boom", 1) };
        bomb.Splash = Prefab("splash");
        bomb.explosion_bomb = Prefab("explosion");
        bomb.local_audio = Prefab("local_audio", typeof(AudioSource), typeof(Time_Destruct));
        return bomb;
    }

    [Fact]
    public void BombFallingIntoWaterLosesItsFuse()
    {
        Bomb_Default bomb = null;
        Load(() =>
        {
            bomb = Bomb(0, 1);
            var water = new GameObject("water");
            water.AddComponent<Water_Properties>();
            var mask = new GameObject("WaterMask");
            mask.transform.parent = water.transform;
            mask.transform.position = new Vector3(0, -1, 800);
            mask.transform.localScale = new Vector3(10, 2, 10);
            mask.AddComponent<Collider>().isTrigger = true;
        });
        Physics.gravity = new Vector3(0, -9.81f, 0);
        UnityHost.Seconds(0.5f);
        Assert.False(bomb.fuse_lit);
        Assert.Equal(4, bomb.rigidbody.drag);
    }

    [Fact]
    public void OnlyTheLaterBombExplodesAndKnocksTheOtherAway()
    {
        Bomb_Default older = null, later = null;
        Load(() => { older = Bomb(0, 0); later = Bomb(3, 0); });
        UnityHost.Frame();
        older.priority = 1;
        later.priority = 2;
        later.rigidbody.velocity = new Vector3(-10, 0, 0);
        UnityHost.Seconds(0.5f);
        Assert.True(later == null);
        Assert.True(older != null && older.rigidbody.velocity.x < 0);
    }
}
