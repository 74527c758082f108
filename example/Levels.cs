// The host's part of the Unity editor: the level scenes (see README.md). Each level is the common frame
// below (Manager, cameras, Dispenser, Jukebox, lights, cave walls) with its own ground and ore, then its extras
// (Hazards.cs), then the grid baked over all of it.
using System;
using UnityEngine;

static partial class Scenes
{
    /// <summary>The first level: two rubies under the dispenser, broken by the first two bombs.</summary>
    internal static void GreenGulch()
    {
        var camera = Level("The Cork", 12, 8, new Vector3(0, -6, 800), ramps: 2, lRamps: 1, magnets: 1, bridges: 1, blockades: 2);
        Box(null, "Ground", new Vector3(0, 6.5f, 800), new Vector3(24, 3, 4));
        Ore("ruby", new Vector3(0, -1, 800), 200);
        Ore("ruby", new Vector3(0, 2, 800), 200);
        GreenGulchExtras();
        Bake(camera.GetComponent<Grid>());
    }

    /// <summary>The second level: breaking the upper sapphire frees the amethyst beside it, which falls down the
    /// shaft and is lost; the lower sapphire then wins the level.</summary>
    internal static void TheCork()
    {
        var camera = Level("demo_end_plate", 14, 10, new Vector3(0, -8, 800), ramps: 2, lRamps: 2, magnets: 2, bridges: 1, blockades: 1);
        Box(null, "Ground_Left", new Vector3(-4.5f, 9, 800), new Vector3(19, 2, 4));
        Box(null, "Ground_Right", new Vector3(10.5f, 9, 800), new Vector3(7, 2, 4));   // the shaft is x 5 to 7
        Ore("sapphire", new Vector3(0, -3, 800), 250).GetComponent<Ore>().dependent = Ore("amethyst", new Vector3(6, -6, 800), 300);
        Ore("sapphire", new Vector3(0, 1, 800), 250);
        camera.GetComponent<Level_Properties>().additional_victory_delay = 4;   // the plug falls out and the lava rises before the panel
        TheCorkExtras();
        Bake(camera.GetComponent<Grid>());
    }

    /// <summary>Green Gulch with the terrain palette of dev mode on the Manager (loaded with the load command).</summary>
    internal static void LevelBuilder()
    {
        GreenGulch();
        var builder = (Level_Builder)GameObject.Find("Manager").AddComponent(typeof(Level_Builder));
        Fill(builder);
        var rock = UnityHost.Prefab(Box(null, "rock", Vector3.zero, new Vector3(1, 1, 4)).gameObject).transform;
        var gems = new[] { "emerald", "ruby", "sapphire", "diamond", "amethyst" };   // items 34 to 38, as the palette shows them
        for (int i = 5; i <= 52; i++)
            typeof(Level_Builder).GetField("item" + i).SetValue(builder, i >= 34 && i <= 38 ? UnityHost.Prefab(Ore(gems[i - 34], Vector3.zero, 200)).transform : rock);
    }

    /// <summary>The common level in bounds ±halfWidth, ±halfHeight: the Manager, the main camera with the level's
    /// properties, grid and light sequence, a parallax camera, the Dispenser, the Jukebox, the cave's ceiling and
    /// side walls. Returns the main camera.</summary>
    static GameObject Level(string nextLevel, float halfWidth, float halfHeight, Vector3 dispenserPosition,
        int ramps, int lRamps, int magnets, int bridges, int blockades)
    {
        LevelPrefabs();

        var manager = Make("Manager", Vector3.zero, typeof(Game_Manager), typeof(Scoreboard), typeof(Game_Properties), typeof(UpgradeList),
            typeof(Input_Manager), typeof(rotation_selection), typeof(AudioSource));
        manager.tag = "Manager";
        manager.GetComponent<Game_Manager>().HUDBombPreview = Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => new GUIStyle { name = "HUDBombPreview" + i });   // one per bomb type
        (manager.GetComponent<Scoreboard>().local_audio, manager.GetComponent<Scoreboard>().combo_text) = (localAudio, comboText);
        manager.GetComponent<Game_Properties>().Ranks = new[] { 0, 40, 150, 400, 900, 2000, 5000 };   // xp needed for rank 0, 1, ...
        BombTypes(manager.GetComponent<UpgradeList>());
        var tools = manager.GetComponent<rotation_selection>();
        tools.enabled = false;   // Game_Manager.Start turns it on
        ToolPrefabs(tools);

        var camera = MenuCamera(typeof(Camera_Controller), typeof(Level_Properties), typeof(Grid), typeof(Activate_Lights));
        var level = camera.GetComponent<Level_Properties>();
        (level.next_level, level.minX, level.maxX, level.minY, level.maxY) = (nextLevel, -halfWidth, halfWidth, -halfHeight, halfHeight);
        (level.minZoom, level.maxZoom, level.scrollSpeed, level.cameraStart) = (3, halfHeight - 2, 10, new Vector2(0, 0));
        (level.rampStock, level.lRampStock, level.magnetStock, level.bridgeStock, level.blockadeStock) = (ramps, lRamps, magnets, bridges, blockades);
        level.additional_victory_delay = 1;
        var lights = camera.GetComponent<Activate_Lights>();
        lights.lights = new[] { Make("Light_Left", new Vector3(-halfWidth / 2, 0, 790), typeof(Light)), Make("Light_Right", new Vector3(halfWidth / 2, 0, 790), typeof(Light)) };
        lights.delays = new[] { 0.5f, 0.5f };

        var parallax = Make("Parallax Camera", new Vector3(0, 0, 830), typeof(Camera));
        parallax.tag = "Camera";
        parallax.transform.rotation = camera.transform.rotation;
        (parallax.GetComponent<Camera>().depth, parallax.GetComponent<Camera>().orthographicSize) = (1.5f, halfHeight);

        var dispenser = Make("Dispenser", dispenserPosition, typeof(AudioSource), typeof(Dispenser)).GetComponent<Dispenser>();
        dispenser.bomb_prefabs = new[] { bombPrefab, dynamitePrefab, litterbugPrefab, warpPrefab };
        (dispenser.dispenser_FX, dispenser.spawn_delay) = (Effect("dispenser_fx").gameObject, 0.5f);   // a chain's bombs fall clear of each other

        var jukebox = Make("Jukebox_prefab", Vector3.zero, typeof(AudioSource));
        jukebox.tag = "Jukebox";
        Fill(jukebox.AddComponent<Jukebox>(), 60);

        Box(null, "Ceiling", new Vector3(0, 0.5f - halfHeight, 800), new Vector3(2 * halfWidth, 1, 4));
        Box(null, "Wall_Left", new Vector3(0.5f - halfWidth, 0, 800), new Vector3(1, 2 * halfHeight, 4));
        Box(null, "Wall_Right", new Vector3(halfWidth - 0.5f, 0, 800), new Vector3(1, 2 * halfHeight, 4));
        return camera;
    }

    /// <summary>The four bomb types and their upgrades. The standard bomb is owned from the start and free to drop;
    /// the others unlock with rank and, but for the dynamite, must be bought in the shop.</summary>
    static void BombTypes(UpgradeList list)
    {
        list.bombTypes = new[] {
            BombType("Standard Ordnance", "standard", "Simple black powder bomb.", 0, 0, 0),
            BombType("Dynamite Wheel", "dynamite", "Bundle of dynamite.", 1, 500, 10),
            BombType("Litterbug", "litterbug", "Violent fragmentation bomb.", 2, 1500, 25),
            BombType("WARP Drum", "warp", "Sonic bomb that loosens ore.", 3, 2500, 40) };
        list.bomb_default_upgrades = new[] {
            new UpgradeItem("Waterproof Casing", "The fuse stays lit in water and lava.", 400, 1, "waterproof", 2),
            new UpgradeItem("Extraction Charge", "Ore broken by the bomb is worth a tenth more.", 600, 2, "extraction", 3),
            new UpgradeItem("Recycled Casing", "A casing made of spent bombs.", 200, 3, "recycle", 0) };
        list.dynamite_upgrades = new[] {
            new UpgradeItem("Eight Sticks", "The wheel holds eight sticks instead of five.", 800, 2, "dynpay8", 5),
            new UpgradeItem("White Fuse", "After the fuse time the wheel pushes through every bomb it meets.", 600, 3, "whitefuse", 3),
            new UpgradeItem("Extraction Charge", "Ore broken by the bomb is worth a tenth more.", 600, 4, "dynextraction", 3) };
        list.litterbug_upgrades = new[] {
            new UpgradeItem("Twenty-Four Bomblets", "Scatters 24 bomblets instead of 16.", 900, 3, "litpay8", 6),
            new UpgradeItem("Long Throw", "Bomblets fly half again as fast.", 700, 3, "litrange", 4),
            new UpgradeItem("Fuse-o-meter", "The fuse glows with the time left and ticks each second.", 500, 4, "litfuseometer", 2),
            new UpgradeItem("Extraction Charge", "Ore broken by the bomb is worth a tenth more.", 600, 5, "litextraction", 3) };
        list.warp_upgrades = new[] {
            new UpgradeItem("Wide Field", "The field reaches a fifth farther.", 900, 4, "warprange", 6),
            new UpgradeItem("Long Warble", "The field shakes ore for four seconds.", 700, 4, "duration", 4),
            new UpgradeItem("Fuse-o-meter", "The fuse glows with the time left.", 500, 4, "fuseometer", 2),
            new UpgradeItem("Fuse Ticker", "The fuse ticks each second.", 400, 5, "warpfuseometer", 1),
            new UpgradeItem("Lit Fuse-o-meter", "The fuse glow runs again while the drum warbles.", 400, 5, "warplitfuseometer", 1) };
        foreach (var items in new[] { list.bomb_default_upgrades, list.dynamite_upgrades, list.litterbug_upgrades, list.warp_upgrades })
            foreach (var item in items) item.icon = Icons(item.title);
    }

    static UpgradeType BombType(string title, string id, string description, int unlockLevel, int cost, int perSpawnCost) => new UpgradeType
    {
        title = title, id = id, description = description, icons = Icons(title), unlockLevel = unlockLevel, cost = cost,
        perSpawnCost = perSpawnCost, slots = 2, activeUpgrades = new[] { new UpgradeItem(), new UpgradeItem() }
    };

    /// <summary>One icon per status: locked, for sale, bought, active.</summary>
    static Texture2D[] Icons(string name) => Array.ConvertAll(new[] { "locked", "for sale", "owned", "active" }, s => new Texture2D(1, 1) { name = name + " " + s });
}
