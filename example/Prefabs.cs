// The host's part of the Unity editor: the prefabs that the level scripts instantiate (bombs, tools, ore, effects).
using System;
using UnityEngine;

static partial class Scenes
{
    // Layers of the project's tag manager: magnets and tool halos are hovered on 10, placing a tool checks 11 and 15
    // for bodies in the way, floating platforms tell "Dynamic Objects" apart.
    const int ToolsLayer = 10, DynamicLayer = 11, BombsLayer = 15;

    /// <summary>The project settings the scripts' conventions ask for: screen down is world +y (Camera_Controller
    /// pans toward maxY on S, Riser rises with a negative y velocity), so gravity points along +y.</summary>
    internal static void ProjectSettings()
    {
        Physics.gravity = new Vector3(0, 9.81f, 0);
        LayerMask.AddLayer("Tools", ToolsLayer);
        LayerMask.AddLayer("Dynamic Objects", DynamicLayer);
        LayerMask.AddLayer("Bombs", BombsLayer);
    }

    /// <summary>The level prefabs, built once per scene load (a load clears every object).</summary>
    internal static Transform localAudio, comboText, oreFrag, gemExplosion, impact, splash, lavaSplash, lavaFrag, explosion, submerged;
    internal static GameObject bombPrefab, dynamitePrefab, litterbugPrefab, warpPrefab;

    static void LevelPrefabs()
    {
        localAudio = LocalAudio();
        comboText = ComboText();
        (oreFrag, gemExplosion, impact) = (Effect("ore_frag"), Effect("gem_explosion"), Effect("impact"));
        (splash, lavaSplash, lavaFrag) = (Effect("splash"), Effect("lava_splash"), Effect("lava_frag"));
        (explosion, submerged) = (Effect("explosion_bomb"), Effect("submerged_bomb"));

        bombPrefab = Bomb("bomb_prefab", typeof(Bomb_Default), 0, "", "waterproof", "extraction", "recycle");

        dynamitePrefab = Bomb("Dynamite", typeof(Dynamite), 1, "Arm_offset/rotation/", "dynpay8", "whitefuse", "dynextraction");
        dynamitePrefab.GetComponent<Dynamite>().sticks = 5;
        dynamitePrefab.transform.Find("Arm_offset").gameObject.AddComponent<Dynamite_Arm>();
        for (int i = 1; i <= 5; i++) Make(dynamitePrefab, "Arm_offset/rotation/Stick" + i, new Vector3(0, -0.2f * i, 0), typeof(MeshRenderer));

        var bomblet = Make("bomblet", Vector3.zero, typeof(Rigidbody), typeof(Collider), typeof(Litterbug_bomblet));
        bomblet.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        bomblet.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
        var pop = UnityHost.Prefab(Make("bomblet_pop", Vector3.zero, typeof(AudioSource), typeof(Self_Destruct))).transform;
        (bomblet.GetComponent<Litterbug_bomblet>().fuse_time, bomblet.GetComponent<Litterbug_bomblet>().pop_fx) = (1.5f, pop);
        litterbugPrefab = Bomb("Litterbug", typeof(Litterbug), 2, "", "litpay8", "litrange", "litfuseometer", "litextraction");
        litterbugPrefab.GetComponent<Litterbug>().Bomblets = UnityHost.Prefab(bomblet).transform;
        litterbugPrefab.GetComponent<Litterbug>().fuseometerColors = FuseMeter(litterbugPrefab);

        warpPrefab = Bomb("WARP_Drum", typeof(WARP_Drum), 3, "", "warprange", "duration", "fuseometer", "warpfuseometer", "warplitfuseometer");
        var warbles = Make("warbles", Vector3.zero, typeof(WARP_Field));
        warbles.GetComponent<WARP_Field>().fuse_time = 1;
        warpPrefab.GetComponent<WARP_Drum>().Warbles = UnityHost.Prefab(warbles).transform;
        warpPrefab.GetComponent<WARP_Drum>().fuseometerColors = FuseMeter(warpPrefab);
        Make(warpPrefab, "bomb_glow", Vector3.zero, typeof(MeshRenderer));
        Make(warpPrefab, "field", Vector3.zero, typeof(MeshRenderer)).SetActive(false);
    }

    /// <summary>A bomb (tag "Bomb") with the parts its Awake, Start and fuse code switch (the fuse parts under
    /// fuseParent, as the dynamite's arm holds them), and one inactive child per upgrade script under "upgrades",
    /// named after it as the UpgradeList effects are.</summary>
    static GameObject Bomb(string name, Type script, int type, string fuseParent, params string[] upgrades)
    {
        var bomb = Make(name, Vector3.zero, typeof(Rigidbody), typeof(Collider), typeof(Priority), typeof(AudioSource), script);
        (bomb.tag, bomb.layer) = ("Bomb", BombsLayer);
        bomb.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        var body = bomb.GetComponent<Rigidbody>();
        (body.drag, body.angularDrag) = (0.08f, 0.08f);
        body.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        var b = (Bomb_Default)bomb.GetComponent(script);
        (b.type, b.bouyancy, b.impact_tresholds) = (type, 5, new float[] { 2, 5, 9 });   // sinks slowly in water
        (b.local_audio, b.Ore_Frag, b.Splash, b.Lava_Splash, b.Lava_Frag) = (localAudio, oreFrag, splash, lavaSplash, lavaFrag);
        (b.explosion_bomb, b.submerged_bomb) = (explosion, submerged);
        foreach (var part in new[] { "trail", "heat_emmisive", "motionblur_white", "motionblur_red" })
            Make(bomb, part, Vector3.zero, part == "trail" ? typeof(TrailRenderer) : typeof(MeshRenderer)).SetActive(part != "motionblur_red");
        foreach (var part in new[] { "whitefuse", "whitefuse_glow", "whitefuse_glowfake", "redfuse", "redfuse_glow", "redfuseglow_glowfake", "bubbles" })
            Make(bomb, fuseParent + part, Vector3.zero, typeof(MeshRenderer)).SetActive(part.StartsWith("white") && !part.EndsWith("fake"));
        Make(bomb, "upgrades", Vector3.zero);
        foreach (var upgrade in upgrades)
            Make(bomb, "upgrades/" + upgrade, Vector3.zero, typeof(Bomb_Default).Assembly.GetType(upgrade)).SetActive(false);
        return UnityHost.Prefab(bomb);
    }

    /// <summary>The fuse meter of the Litterbug and WARP drum: a particle stream and a light, coloured by time left.</summary>
    static Color[] FuseMeter(GameObject bomb)
    {
        Make(bomb, "fusemeter", Vector3.zero, typeof(ParticleSystem)).SetActive(false);
        Make(bomb, "fusemeter/fuseglow", Vector3.zero, typeof(Light));
        return new[] { Color.red, new Color(1, 0.5f, 0), new Color(1, 1, 0), Color.green, new Color(0, 0.5f, 1) };   // under 5 s .. 20 s and more
    }

    /// <summary>The radial menu's tools and the marker shown under a dragged tool, given to the tool manager.</summary>
    static void ToolPrefabs(rotation_selection tools)
    {
        var ramp = Tool("ramp_prefab", new Vector3(0, -0.25f, 0), new Vector3(1, 0.5f, 1));   // the lower half, once turned
        var clamps = Box(ramp, "collider/trigger", new Vector3(0, 0.5f, 0), new Vector3(1, 0.5f, 1), true, typeof(ramptrigger)).GetComponent<ramptrigger>();
        clamps.rampclamp1 = Box(ramp, "collider/rampclamp1", new Vector3(-0.45f, 0.35f, 0), new Vector3(0.1f, 0.2f, 1), true).gameObject;
        clamps.rampclamp2 = Box(ramp, "collider/rampclamp2", new Vector3(0.45f, 0.35f, 0), new Vector3(0.1f, 0.2f, 1), true).gameObject;
        clamps.launchpad = Box(ramp, "collider/launchpad", new Vector3(0, 0.3f, 0), new Vector3(0.8f, 0.1f, 1), true).gameObject;
        clamps.catcher = Box(ramp, "collider/catcher", new Vector3(0.45f, 0, 0), new Vector3(0.1f, 0.5f, 1)).gameObject;
        tools.ramp = ramp.transform;

        var lRamp = Tool("lRamp_prefab", new Vector3(0, -0.4f, 0), new Vector3(1, 0.2f, 1));
        Box(lRamp, "collider/wall", new Vector3(0.4f, 0.4f, 0), new Vector3(0.2f, 1, 1));
        Box(lRamp, "collider/pipe", new Vector3(0, 0.4f, 0), new Vector3(1, 1, 1), true, typeof(L_Ramp));
        tools.lRamp = lRamp.transform;

        var magnet = Tool("magnet_prefab", Vector3.zero, new Vector3(0.5f, 0.5f, 1), typeof(Collider), typeof(Magnet));
        magnet.layer = ToolsLayer;   // hovered by Magnet's ray
        magnet.GetComponent<Collider>().isTrigger = true;
        Make(magnet, "magnet_glow", Vector3.zero, typeof(MeshRenderer));
        Make(magnet, "magnet_mesh", Vector3.zero, typeof(MeshRenderer));
        Box(magnet, "magnet_trigger", new Vector3(0, 1, 0), new Vector3(1, 1, 1), true, typeof(Magnet_Trigger));   // faces up once turned
        Box(magnet, "halo", Vector3.zero, new Vector3(1, 1, 1), true, typeof(MeshRenderer), typeof(tool_halo)).gameObject.layer = ToolsLayer;
        tools.magnet = magnet.transform;

        tools.bridge = Tool("bridge", new Vector3(0, -0.25f, 0), new Vector3(2, 0.5f, 1)).transform;
        tools.blockade = Tool("blockade", Vector3.zero, new Vector3(1, 1, 1)).transform;

        var marker = Make("grid_Show", Vector3.zero, typeof(Grid_Show));
        Make(marker, "Valid", Vector3.zero, typeof(MeshRenderer));
        Make(marker, "Invalid", Vector3.zero, typeof(MeshRenderer));
        tools.grid_Show = UnityHost.Prefab(marker).transform;
    }

    /// <summary>A tool (tag "Tool"): its solid body is the "collider" child with the parts a drag switches off under
    /// it, and a glow fades when it is spawned. The menu spawns it turned 180 degrees about z.</summary>
    static GameObject Tool(string name, Vector3 body, Vector3 size, params Type[] components)
    {
        var tool = Make(name, Vector3.zero, components);
        tool.tag = "Tool";
        Box(tool, "collider", body, size);
        var glow = Make(tool, "spawn_glow", Vector3.zero, typeof(MeshRenderer), typeof(ToolSpawnFX));
        (glow.GetComponent<ToolSpawnFX>().Glow, glow.GetComponent<ToolSpawnFX>().Glow_Time) = (glow.GetComponent<MeshRenderer>(), 0.5f);
        return UnityHost.Prefab(tool);
    }

    /// <summary>An object with a box collider of the given size (a trigger if asked) and further components.</summary>
    internal static Collider Box(GameObject parent, string path, Vector3 position, Vector3 size, bool trigger = false, params Type[] components)
    {
        var types = new Type[components.Length + 1];
        types[0] = typeof(Collider);
        components.CopyTo(types, 1);
        var box = Make(parent, path, position, types).GetComponent<Collider>();
        (box.size, box.isTrigger) = (size, trigger);
        return box;
    }

    /// <summary>An ore vein (tag "Ore"), held in the rock by a kinematic body until something frees it: a solid
    /// body for landing, a slightly larger trigger that a bomb touches, and the hover text of its worth.</summary>
    static GameObject Ore(string gem, Vector3 position, int points)
    {
        var ore = Make(gem, position, typeof(Rigidbody), typeof(Collider), typeof(Ore));
        (ore.tag, ore.layer) = ("Ore", DynamicLayer);
        ore.GetComponent<Collider>().size = new Vector3(0.9f, 0.9f, 1);
        ore.AddComponent<Collider>().isTrigger = true;
        var body = ore.GetComponent<Rigidbody>();
        (body.isKinematic, body.useGravity) = (true, false);
        body.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        var o = ore.GetComponent<Ore>();
        (o.point_value, o.impact_tresholds, o.bouyancy) = (points, new float[] { 2, 5, 9 }, 5);
        (o.local_audio, o.ore_frag, o.gem_explosion, o.impactPrefab, o.Splash) = (localAudio, oreFrag, gemExplosion, impact, splash);
        Make(ore, "HoverText/score", Vector3.zero, typeof(TextMesh), typeof(MeshRenderer));
        ore.transform.Find("HoverText").gameObject.SetActive(false);
        return ore;
    }
}
