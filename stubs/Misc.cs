// Part of the plain stand-in for the Unity engine (see README): time, settings, the player's application and
// screen, logging, plain data holders (textures, materials, renderers, lights, text meshes, trails), and the
// UnityScript runtime helpers that compiled scripts import.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 1f / 60;
        public static float timeScale { get; set; } = 1;
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => UnityHost.Output(message == null ? "Null" : message.ToString());
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        /// <summary>Keeps the settings in a file (null: in memory only), loading what it holds.</summary>
        internal static void Open(string file)
        {
            values.Clear();
            path = file;
            if (file == null || !File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                var p = line.Split('\t');
                if (p.Length < 3) continue;
                values[p[1]] = p[0] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                    : p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2].Replace("\\n", "\n");
            }
        }

        /// <summary>
        /// Each SetInt, SetFloat, SetString, DeleteKey or DeleteAll rewrites the whole file at once
        /// in this stub, unlike Unity, which writes on PlayerPrefs.Save or on quit.
        /// </summary>
        static void Save()
        {
            if (path == null) return;
            var lines = new List<string>();
            foreach (var kv in values)
                lines.Add((kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t"
                    + (kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value.ToString().Replace("\n", "\\n")));
            File.WriteAllLines(path, lines);
        }

        static void Set(string key, object value) { values[key] = value; Save(); }
        internal static IEnumerable<KeyValuePair<string, object>> All => values;

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0);
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        public static int targetFrameRate { internal get; set; } = -1;
        public static void LoadLevel(int index) => UnityHost.RequestLoad(index);
        public static void LoadLevel(string name) => UnityHost.RequestLoad(name);
        public static void Quit() => UnityHost.QuitRequested = true;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static bool fullScreen { get; internal set; }
        /// <summary>
        /// A fixed list in this stub, unlike Unity, where the list comes from the display.
        /// </summary>
        public static Resolution[] resolutions { get; } =
            { new Resolution(800, 600), new Resolution(1024, 768), new Resolution(1280, 720), new Resolution(1920, 1080) };
        /// <summary>
        /// The new size shows at once in this stub, unlike Unity, which switches at the end of the
        /// frame.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static class QualitySettings
    {
        static int level = 3;
        public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = Math.Max(0, Math.Min(names.Length - 1, index));
        public static void IncreaseLevel() => SetQualityLevel(level + 1);
        public static void DecreaseLevel() => SetQualityLevel(level - 1);
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are dropped in this stub, unlike Unity, where the texture keeps them.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Vector2 mainTextureOffset { get; set; }
        public Color GetColor(string property) => colors.TryGetValue(property, out var c) ? c : Color.white;
        public void SetColor(string property, Color value) => colors[property] = value;
        internal Material Copy()
        {
            var m = new Material { name = name, mainTextureOffset = mainTextureOffset };
            foreach (var kv in colors) m.colors[kv.Key] = kv.Value;
            return m;
        }
    }

    public class Renderer : Component
    {
        internal Material shared = new Material();
        [NonSerialized] bool own;   // a clone starts on the shared material again
        public bool enabled { get; set; } = true;
        /// <summary>This renderer's own material, copied from the shared one on first use.</summary>
        public Material material
        {
            get { if (!own) { shared = shared.Copy(); own = true; } return shared; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public bool autodestruct { get; set; }
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }
}

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static int parseInt(string value)
        {
            int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i);
            return i;
        }
        public static float parseFloat(int value) => value;
    }
}
