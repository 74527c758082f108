// The host's part of the Unity editor: the front-end scenes (splash, title menus, options, level select, end
// plate) and the small prefabs of the title menu's diorama.
using System;
using UnityEngine;

static partial class Scenes
{
    /// <summary>
    /// These front-end scenes hold nothing but the main camera from MenuCamera, with the scene's
    /// scripts on it after the Camera; the splash camera also gets an AudioSource.
    /// </summary>
    static void Splash() => MenuCamera(typeof(AudioSource), typeof(SplashScreen));

    static void DemoMainMenu() => MenuCamera(typeof(demo_main_menu));

    static void OptionsMenu() => MenuCamera(typeof(Options_Menu));

    static void DemoEndPlate() => MenuCamera(typeof(demo_end_plate));

    /// <summary>The full title menu: a diorama where bombs are thrown at gems, behind the buttons.</summary>
    static void MainMenu()
    {
        var camera = MenuCamera(typeof(Main_Menu), typeof(Level_Properties), typeof(Grid));
        var bounds = camera.GetComponent<Level_Properties>();
        bounds.level_state = 0;
        (bounds.minX, bounds.maxX, bounds.minY, bounds.maxY) = (0, 140, -2, 12);   // the four diorama areas
        var menu = camera.GetComponent<Main_Menu>();
        // One local_audio template is built and handed to the bomb, all six gems and the
        // scoreboard, so all of them refer to the same object.
        var localAudio = LocalAudio();
        menu.bomb = DioramaBomb(localAudio);
        (menu.topaz, menu.emerald, menu.diamond) = (Gem("topaz", localAudio), Gem("emerald", localAudio), Gem("diamond", localAudio));
        (menu.ruby, menu.sapphire, menu.amethyst) = (Gem("ruby", localAudio), Gem("sapphire", localAudio), Gem("amethyst", localAudio));

        var manager = Make("Manager", Vector3.zero, typeof(Game_Manager), typeof(Scoreboard), typeof(Input_Manager), typeof(AudioSource));
        manager.tag = "Manager";
        var scoreboard = manager.GetComponent<Scoreboard>();
        scoreboard.local_audio = localAudio;
        scoreboard.combo_text = ComboText();

        var magnet = Make("magnet_prefab(Clone)", new Vector3(120, 4, 800), typeof(Collider), typeof(Magnet));
        (magnet.tag, magnet.layer) = ("Tool", 10);   // Magnet hovers on layer 10
        Make(magnet, "magnet_glow", Vector3.zero, typeof(MeshRenderer));
        Make(magnet, "magnet_mesh", Vector3.zero, typeof(MeshRenderer));
        // The trigger child sits 1.5 along +y from the magnet, which is down the screen under the
        // menu camera, and its collider is made a trigger in the same chain of calls.
        Make(magnet, "magnet_trigger", new Vector3(0, 1.5f, 0), typeof(Collider), typeof(Magnet_Trigger)).GetComponent<Collider>().isTrigger = true;

        // The ground is 160 wide and centred at x 70, so it runs from -10 to 150 and covers the
        // bounds' x range of 0 to 140; 1 thick at y 9.5, it spans y 9 to 10, inside the y range of
        // -2 to 12.
        Make("ground", new Vector3(70, 9.5f, 800), typeof(Collider)).GetComponent<Collider>().size = new Vector3(160, 1, 4);
        Bake(camera.GetComponent<Grid>());
    }

    /// <summary>Level select: one tile per level, each unlocked once its previous levels are beaten.</summary>
    static void LevelSelect()
    {
        var camera = MenuCamera(typeof(level_select), typeof(Camera_Controller), typeof(Level_Properties));
        // Unlike the main menu, this scene's Level_Properties also gets zoom limits of 3 to 5 and
        // a scroll speed of 10.
        var bounds = camera.GetComponent<Level_Properties>();
        bounds.level_state = 0;
        (bounds.minX, bounds.maxX, bounds.minY, bounds.maxY) = (-6, 6, -5, 5);   // the whole map fits the view
        (bounds.minZoom, bounds.maxZoom, bounds.scrollSpeed) = (3, 5, 10);
        Make("Manager", Vector3.zero).tag = "Manager";
        var reveal = Effect("cave_reveal");
        // The first tile's previous level is the string "null", not a null reference, so its
        // previous_level array holds that text; the two tiles stand 5 apart, at x -2.5 and 2.5,
        // inside the x range of -6 to 6.
        LevelTile("Green Gulch", "null", new Vector3(-2.5f, 0, 800), reveal);
        LevelTile("The Cork", "Green Gulch", new Vector3(2.5f, 0, 800), reveal);
    }

    static void LevelTile(string level, string previous, Vector3 position, Transform reveal)
    {
        var tile = Make("level_" + level, position, typeof(Collider), typeof(AudioSource), typeof(Level_select_item));
        tile.GetComponent<Collider>().size = new Vector3(3, 2, 1);
        var item = tile.GetComponent<Level_select_item>();
        (item.level_name, item.previous_level, item.cave_reveal) = (level, new[] { previous }, reveal);
        Make(tile, "components/title", Vector3.zero, typeof(TextMesh), typeof(MeshRenderer));
        Make(tile, "components/title/title_bg", Vector3.zero, typeof(MeshRenderer));
        // With +y pointing down the screen, the score is placed 0.6 below the tile's centre and
        // the number, added last, 0.6 above it.
        Make(tile, "components/score", new Vector3(0, 0.6f, 0), typeof(TextMesh), typeof(MeshRenderer));
        Make(tile, "components/score/score_bg", Vector3.zero, typeof(MeshRenderer));
        Make(tile, "components/glow", Vector3.zero, typeof(MeshRenderer));
        Make(tile, "components/check", Vector3.zero);
        Make(tile, "number", new Vector3(0, -0.6f, 0), typeof(MeshRenderer));
    }

    /// <summary>The main camera of a menu scene, posed as the levels' cameras (at z 820 looking at the play plane
    /// z 800, screen down along +y), with the scene's scripts.</summary>
    static GameObject MenuCamera(params Type[] scripts)
    {
        // The array is one longer than the scripts so that Camera always comes first;
        // MenuCamera(typeof(Main_Menu), typeof(Level_Properties), typeof(Grid)) builds [Camera,
        // Main_Menu, Level_Properties, Grid].
        var types = new Type[scripts.Length + 1];
        types[0] = typeof(Camera);
        scripts.CopyTo(types, 1);
        var camera = Make("Main Camera", new Vector3(0, 0, 820), types);
        camera.tag = "MainCamera";
        // A half turn about x takes the camera's forward from +z to -z, so from z 820 it faces the
        // plane at z 800, and takes its up to -y, which is why world +y runs down the screen.
        camera.transform.rotation = Quaternion.Euler(180, 0, 0);
        return camera;
    }

    /// <summary>
    /// These helpers build a template object, pass it to UnityHost.Prefab and return the Transform
    /// of its result, which the scripts keep in fields such as local_audio.
    /// </summary>
    static Transform LocalAudio() => UnityHost.Prefab(Make("local_audio", Vector3.zero, typeof(AudioSource), typeof(Time_Destruct))).transform;

    /// <summary>
    /// Each call builds a new object, so the main menu gets 19 of them: three per gem for six gems,
    /// plus the bomb's explosion_bomb.
    /// </summary>
    static Transform Effect(string name) => UnityHost.Prefab(Make(name, Vector3.zero, typeof(Self_Destruct))).transform;

    static Transform ComboText()
    {
        var text = Make("combo_text", Vector3.zero, typeof(Bonus_Text));
        Make(text, "text", Vector3.zero, typeof(TextMesh));
        Make(text, "text/bg", Vector3.zero, typeof(MeshRenderer));
        return UnityHost.Prefab(text).transform;
    }

    /// <summary>The plain bomb as the diorama throws it: it goes off on a gem or on an older bomb.</summary>
    static Transform DioramaBomb(Transform localAudio)
    {
        var bomb = Make("bomb_prefab", Vector3.zero, typeof(Rigidbody), typeof(Collider), typeof(Priority), typeof(AudioSource), typeof(Bomb_Default));
        bomb.tag = "Bomb";
        bomb.GetComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        bomb.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
        var b = bomb.GetComponent<Bomb_Default>();
        (b.local_audio, b.explosion_bomb, b.impact_tresholds) = (localAudio, Effect("explosion_bomb"), new float[] { 2, 5, 9 });
        foreach (var part in new[] { "trail", "heat_emmisive", "whitefuse", "whitefuse_glow", "whitefuse_glowfake", "motionblur_white",
            "redfuse", "redfuse_glow", "redfuseglow_glowfake", "motionblur_red", "bubbles", "upgrades" })
        {
            // Only trail gets a TrailRenderer and heat_emmisive a MeshRenderer; the other ten
            // parts are empty objects.
            var child = Make(bomb, part, Vector3.zero, part == "trail" ? new[] { typeof(TrailRenderer) } : part == "heat_emmisive" ? new[] { typeof(MeshRenderer) } : new Type[0]);
            // Six parts start inactive: redfuse, redfuse_glow and redfuseglow_glowfake by their
            // prefix, whitefuse_glowfake by its suffix, and motionblur_red and bubbles by name;
            // the white fuse parts, trail, heat_emmisive and upgrades stay active.
            if (part.StartsWith("red") || part.EndsWith("fake") || part == "motionblur_red" || part == "bubbles") child.SetActive(false);
        }
        return UnityHost.Prefab(bomb).transform;
    }

    /// <summary>A gem of the diorama: ore that a bomb breaks on touch.</summary>
    static Transform Gem(string name, Transform localAudio)
    {
        var gem = Make(name, Vector3.zero, typeof(Collider), typeof(Ore));
        gem.tag = "Ore";
        gem.GetComponent<Collider>().isTrigger = true;
        var ore = gem.GetComponent<Ore>();
        (ore.point_value, ore.impact_tresholds, ore.local_audio) = (100, new float[] { 2, 5, 9 }, localAudio);
        (ore.gem_explosion, ore.ore_frag, ore.impactPrefab) = (Effect("gem_explosion"), Effect("ore_frag"), Effect("impact"));
        Make(gem, "HoverText/score", Vector3.zero, typeof(TextMesh));
        // Only the HoverText parent is switched off, so its score child stays active itself but is
        // not active in the hierarchy until HoverText is turned back on.
        gem.transform.Find("HoverText").gameObject.SetActive(false);
        return UnityHost.Prefab(gem).transform;
    }
}
