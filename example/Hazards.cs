// The host's part of the Unity editor: the levels' tutorial, hints, hazards, props and ambience. Liquids lie
// under the ore column, so a bomb that gets past the ore (the third of a chain of three) falls in; the other
// props stand beside it, where the dev editor can drag them under the dispenser.
using System;
using UnityEngine;

static partial class Scenes
{
    const int WaterLayer = 4;   // the built-in "Water": SetWaterSurface casts on it, a tool grab's ray skips it
    static readonly Vector3 One = new Vector3(1, 1, 1);

    /// <summary>Green Gulch's own content beyond the common level: tutorial, hints, water, ambience.</summary>
    internal static void GreenGulchExtras()
    {
        var t = Make("Tutorial", Vector3.zero, typeof(tutorial)).GetComponent<tutorial>();
        t.introTextbox = "Welcome to Green Gulch! Break every ore in the cave with bombs.";
        t.oreTextbox = "This is ore. A bomb that touches it breaks it and pays for it.";
        t.dispenserTextbox = "Bombs fall from the dispenser. Press Space to drop one.";
        t.hud1Textbox = "Set the fuse time and the chain length of your bombs here.";
        t.hud2Textbox = "Your score, money and rank.";
        t.hud3Textbox = "Open the upgrade panel, then close it again.";
        t.toolsTextbox = "Right click a free cell to open the tool menu, and place a ramp.";
        t.toolMovementTextbox = "Drag a tool to move it. Right click it to turn it over.";
        t.breakOreTextbox = "Now break all the ore but one.";
        t.endTutorialTextbox = "That is all! Break the last ore to finish the level.";
        // In front of the play plane (z 805), so they take clicks but touch nothing and block no grid cell.
        var onOre = Popup("Popup_Ore", new Vector3(3, -1, 805), "Bombs break ore on touch.", null);
        Popup("Popup_Dispenser", new Vector3(3, -6, 805), "Press Space to drop a bomb.", onOre);

        Hints(("Hint_Ore", new Vector3(-2, -1, 805), "Each bomb breaks the first ore it touches."),
            ("Hint_Pool", new Vector3(-5, 2.5f, 805), "A bomb that falls in the pool loses its fuse."));

        // The pool on the ground (top y 5) under the rubies, its current flowing right, fed by a waterfall.
        var pool = Make("Pool", new Vector3(-2, 4.25f, 800), typeof(Water_Properties));
        pool.GetComponent<Water_Properties>().current = 1;
        Volume(pool, "WaterMask", Vector3.zero, new Vector3(10, 1.5f, 1), WaterLayer);
        Volume(pool, "Water_Surface", new Vector3(0, -0.75f, 0), new Vector3(10, 0.1f, 1), WaterLayer);
        foreach (var part in new[] { "WaterIdle", "WaterCurrents", "Particles_Still", "Particles_Right", "Particles_Left" }) Make(pool, part, Vector3.zero);
        Make("Pool_Foam", new Vector3(-4, 4.6f, 800), typeof(SetWaterSurface));   // snaps up to the surface
        var fall = Make("Waterfall", new Vector3(2.5f, -1.75f, 800), typeof(AudioSource), typeof(SFX_volume_checker));
        fall.GetComponent<SFX_volume_checker>().tweak_amount = -0.2f;
        Volume(fall, "Waterfall_mask", Vector3.zero, new Vector3(1, 10.5f, 1), WaterLayer);

        var ambience = Make("Cave_Ambience", Vector3.zero, typeof(AudioSource), typeof(Ambient_Sound)).GetComponent<Ambient_Sound>();
        (ambience.min_ambient_time, ambience.max_ambient_time) = (4, 12);
        var drip = Make("Ceiling_Drip", new Vector3(6, -6.8f, 800), typeof(AudioSource), typeof(RandomParticles)).GetComponent<RandomParticles>();
        (drip.effect, drip.min_time, drip.max_time) = (Effect("drip"), 1, 4);

        // A boulder resting on the ground: it rumbles while it rolls and raises dust when something hits it hard.
        var boulder = Body("Boulder", new Vector3(8, 4.5f, 800), 1, typeof(AudioSource), typeof(MotionSound), typeof(ImpactSound));
        boulder.layer = DynamicLayer;
        var motion = boulder.GetComponent<MotionSound>();
        (motion.body, motion.fast_speed, motion.slow_speed) = (boulder.transform, 6, 1.5f);
        var dust = Make("impact_dust", Vector3.zero, typeof(AudioSource), typeof(ImpactSFXArray), typeof(Self_Destruct));
        dust.GetComponent<Self_Destruct>().destructTime = 1;
        (boulder.GetComponent<ImpactSound>().impactPrefab, boulder.GetComponent<ImpactSound>().target_speed) = (UnityHost.Prefab(dust).transform, 3);
    }

    /// <summary>The Cork's own content beyond the common level: lava, vents, pipes, props, the core.</summary>
    internal static void TheCorkExtras()
    {
        Hints(("Hint_Sapphire", new Vector3(-2, -3, 805), "Hint text 1."), ("Hint_Lava", new Vector3(-4, 5.5f, 805), "Hint text 2."));

        // Lava on the left ground (top y 8) under the sapphires; it rises once the ore is gone.
        var lava = Make("Lava", new Vector3(-1.5f, 7, 800), typeof(Water_Properties));
        lava.transform.localScale = new Vector3(7, 2, 1);
        Volume(lava, "LavaMask", Vector3.zero, One, WaterLayer);
        foreach (var part in new[] { "WaterIdle", "WaterCurrents" }) Make(lava, part, Vector3.zero);
        var platform = Make("Floating_Platform", new Vector3(-3.5f, 6.4f, 800), typeof(Rigidbody), typeof(Collider), typeof(VFloatingPlatform), typeof(Riser));
        (platform.layer, platform.transform.localScale) = (DynamicLayer, new Vector3(1.5f, 0.5f, 1));
        platform.GetComponent<Rigidbody>().drag = 2;
        platform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        (platform.GetComponent<VFloatingPlatform>().bouyancy_min, platform.GetComponent<VFloatingPlatform>().bouyancy_max) = (12, 16);   // above gravity: it floats
        platform.GetComponent<Riser>().@object = platform.transform;
        Box(platform, "bomb_sensor", new Vector3(0, -2.4f, 0), new Vector3(1, 2, 1), true);   // the space just above it, clear of the lava

        // Props on the left ground that bombs pass through: burning brush, a fire vent; a gas vent right of the lava.
        var brush = Box(null, "Dry_Brush", new Vector3(-9, 7.5f, 800), One, true, typeof(Burn)).gameObject;
        brush.GetComponent<Burn>().Flame = Off(Make(brush, "Flame", Vector3.zero));
        var fire = Box(null, "Fire_Vent", new Vector3(-7, 7.5f, 800), One, true, typeof(VentBurn)).gameObject;
        fire.GetComponent<VentBurn>().Flame = Off(Make(fire, "Flame", Vector3.zero));
        var gas = Box(null, "Gas_Vent", new Vector3(3.5f, 7.5f, 800), One, true, typeof(VentGas)).GetComponent<VentGas>();
        gas.explosion = Off(Make(gas.gameObject, "explosion", Vector3.zero));
        gas.ejection = Make(gas.gameObject, "ejection", Vector3.zero, typeof(VentEjection));
        gas.ejection.GetComponent<VentEjection>().pressure = -600;   // up the screen
        Off(gas.ejection);

        var pipe = Make("Pipe", new Vector3(10, -2, 800));
        for (int i = 0; i < 5; i++) Box(pipe, "segment" + i, new Vector3(0, 2 * i - 4, 0), One, true, typeof(PipePhysics));
        Box(Make("Zero_G", new Vector3(-8, -2, 800)), "void_field", Vector3.zero, new Vector3(3, 3, 1), true, typeof(VoidPhysics));

        var idol = Make("Idol", new Vector3(-8, 3, 800), typeof(Rigidbody), typeof(Collider), typeof(AudioSource), typeof(IdolDial));
        idol.GetComponent<Rigidbody>().useGravity = false;
        idol.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ
            | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;   // it only turns
        var dial = idol.GetComponent<IdolDial>();
        (dial.hands, dial.local_audio) = (Make("Idol_Hands", new Vector3(-8, 2, 800), typeof(AudioSource)).transform, localAudio);   // beside it: they rise, not turn
        (dial.rise_rate, dial.rise_exponent, dial.smooth_rate) = (0.02f, 1.2f, 2);   // the hands rise as the dial is turned

        // Settling debris on the left ground: one rock freezes where it lands, the other is swapped for a settled heap.
        Body("Debris_Rock", new Vector3(-11.5f, 5, 800), 0.8f, typeof(kill_rigidbody));
        var heap = Off(Box(null, "Rubble_Settled", new Vector3(-10.5f, 7.5f, 800), One).gameObject);
        Body("Rubble_Falling", new Vector3(-10.5f, 5, 800), 1, typeof(kill_rigidbody)).GetComponent<kill_rigidbody>().settled_object = heap.transform;
        var stalactite = Body("Stalactite", new Vector3(3.5f, -8.4f, 800), 0.5f, typeof(timed_rigidbody));
        (stalactite.GetComponent<Rigidbody>().isKinematic, stalactite.GetComponent<Rigidbody>().useGravity) = (true, false);
        (stalactite.GetComponent<timed_rigidbody>().delay_time, stalactite.GetComponent<timed_rigidbody>().spawnFX) = (4, Effect("dust"));
        foreach (var ore in GameObject.FindGameObjectsWithTag("Ore"))
            Make("crust", ore.transform.position, typeof(ClearObjects)).GetComponent<ClearObjects>().dependent = ore.transform;   // crumbles with its ore

        // The cork: a plug over the shaft (x 5 to 7) that drops, out of the level, with the last ore; in the shaft
        // a motion killer keeps falling things straight and a release resets their constraints.
        var plug = Body("Cork_Plug", new Vector3(6, -8.25f, 800), 1.5f, typeof(OutOfBondsCheck));
        (plug.GetComponent<Rigidbody>().isKinematic, plug.GetComponent<Rigidbody>().useGravity) = (true, false);
        plug.GetComponent<OutOfBondsCheck>().y_threshold = 11;
        Make("Cork_End", Vector3.zero, typeof(The_Cork_EndScript)).GetComponent<The_Cork_EndScript>().dependents = new[] { plug };
        var shaft = Make("Shaft", new Vector3(6, -9, 800));
        Box(shaft, "kill_x", new Vector3(0, 17.5f, 0), new Vector3(2, 3, 1), true, typeof(kill_x));   // off the shaft's level: stops x
        Box(shaft, "release_x", new Vector3(0, 15.5f, 0), new Vector3(2, 1, 1), true, typeof(release_x));

        // The core on the right ground: it spins, and its fragments fly into its inner core and vanish.
        var core = Box(null, "Core", new Vector3(11, 6.5f, 800), new Vector3(1.6f, 1.6f, 1), false, typeof(Core_Piece), typeof(core_rotation)).gameObject;
        (core.GetComponent<core_rotation>().Core, core.GetComponent<core_rotation>().speed) = (Make(core, "Core_Mesh", Vector3.zero).transform, 1);
        Box(core, "InnerCore", Vector3.zero, new Vector3(0.8f, 0.8f, 1), true);
        for (int i = 0; i < 2; i++)
        {
            var fragment = Body("Core_Fragment", new Vector3(10.7f + 0.6f * i, 7.6f, 800), 0.3f, typeof(u));
            fragment.GetComponent<Collider>().isTrigger = true;
            fragment.transform.rotation = Quaternion.Euler(0, 0, 180);   // its local up, along which u flings it, faces the core
            fragment.GetComponent<u>().ore = fragment.transform;
        }

        // The trailer rig: its camera stays when the rig goes; one decorative bomb floats off, one turns into a Litterbug.
        var rig = Make("Trailer_Rig", new Vector3(-11.5f, -7, 800), typeof(Trailer_Script));
        Make(rig, "Camera", new Vector3(0, 0, 20), typeof(Camera));
        var angel = Body("Angel_Bomb", new Vector3(-10.5f, -7, 800), 0.5f, typeof(AngelBomb));
        (angel.transform.parent, angel.GetComponent<Rigidbody>().useGravity) = (rig.transform, false);
        (angel.GetComponent<AngelBomb>().Angel, angel.GetComponent<AngelBomb>().destructTime) = (angel.transform, 3);
        var timer = Make(rig, "Timer_Bomb", Vector3.zero, typeof(BombTimer)).GetComponent<BombTimer>();
        var decoy = Body("Litterbug_decoy", Vector3.zero, 0.5f, typeof(Self_Destruct));
        decoy.GetComponent<Self_Destruct>().destructTime = 3;
        (timer.Litterbug, timer.destructTime) = (UnityHost.Prefab(decoy).transform, 5);
    }

    /// <summary>A tutorial pop-up in the scene (clicked away to show its dependent), its text under content/scale_area.</summary>
    static GameObject Popup(string name, Vector3 position, string text, GameObject dependent)
    {
        var popup = Box(null, name, position, new Vector3(3, 1, 1), true, typeof(Tutorial_Extra)).gameObject;
        // The last of the chain is the dependent one: it hides itself in Awake until the one before it is clicked.
        (popup.GetComponent<Tutorial_Extra>().dependent, popup.GetComponent<Tutorial_Extra>().is_dependent) = (dependent, dependent == null);
        Make(popup, "content/scale_area/text", Vector3.zero, typeof(TextMesh)).GetComponent<TextMesh>().text = text;
        return popup;
    }

    /// <summary>The level's hint group (tag "Hint", listed in trigger_hints, shown once bought): the first beacon reveals the second.</summary>
    static void Hints((string name, Vector3 position, string text) first, (string name, Vector3 position, string text) second)
    {
        var hints = Make("Hints", Vector3.zero);
        hints.tag = "Hint";
        var next = Hint(hints, second.name, second.position, second.text, null);
        Hint(hints, first.name, first.position, first.text, next);
        Off(next);    // shown by the first hint
        Off(hints);   // shown once bought
        GameObject.FindWithTag("MainCamera").GetComponent<Level_Properties>().trigger_hints = new[] { hints };
    }

    /// <summary>A hint beacon under the hint group: a click reveals its text (content) and the next hint.</summary>
    static GameObject Hint(GameObject group, string name, Vector3 position, string text, GameObject next)
    {
        var hint = Box(group, name, position, new Vector3(0.8f, 0.8f, 1), true, typeof(AudioSource), typeof(Hint)).GetComponent<Hint>();
        (hint.beacon, hint.beacon_mouseover) = (Make(hint.gameObject, "beacon", Vector3.zero), Make(hint.gameObject, "beacon_mouseover", Vector3.zero));
        hint.content = Make(hint.gameObject, "content", Vector3.zero);
        Make(hint.content, "scale_area/text", new Vector3(1, 0, 0), typeof(TextMesh)).GetComponent<TextMesh>().text = text;
        (hint.reveal, hint.next_hint) = (Effect("hint_reveal").gameObject, next);
        hint.beacon_mouseover.SetActive(false);
        return hint.gameObject;
    }

    /// <summary>A trigger volume whose scale is its size (water and lava read their depth from it).</summary>
    static void Volume(GameObject parent, string name, Vector3 position, Vector3 scale, int layer)
    {
        var volume = Box(parent, name, position, One, true).gameObject;
        (volume.transform.localScale, volume.layer) = (scale, layer);
    }

    /// <summary>Saves the object inactive, as the editor's checkbox does.</summary>
    static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>A loose body of the given size: Rigidbody in the play plane, box collider, further components.</summary>
    static GameObject Body(string name, Vector3 position, float size, params Type[] components)
    {
        var types = new Type[components.Length + 2];
        (types[0], types[1]) = (typeof(Rigidbody), typeof(Collider));
        components.CopyTo(types, 2);
        var body = Make(name, position, types);
        body.transform.localScale = new Vector3(size, size, size);
        body.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        return body;
    }
}
