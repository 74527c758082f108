// The host's part of the Unity editor: makes objects as a scene or prefab saved them, and fills what the
// inspector would with blank placeholders.
using System;
using System.Reflection;
using UnityEngine;

static partial class Scenes
{
    /// <summary>Makes an object at the top of the scene at a world position, with components in order.</summary>
    internal static GameObject Make(string name, Vector3 position, params Type[] components) => Make(null, name, position, components);

    /// <summary>Makes a child under parent by an "a/b" path (missing steps become empty objects), at a local position.</summary>
    internal static GameObject Make(GameObject parent, string path, Vector3 localPosition, params Type[] components)
    {
        var t = parent == null ? null : parent.transform;
        var parts = path.Split('/');
        for (int i = 0; i < parts.Length - 1; i++)
            t = (t == null ? null : t.Find(parts[i])) ?? Attach(new GameObject(parts[i]), t, Vector3.zero).transform;
        var go = Attach(new GameObject(parts[parts.Length - 1]), t, localPosition);
        foreach (var type in components) Fill(go.AddComponent(type));
        return go;
    }

    static GameObject Attach(GameObject go, Transform parent, Vector3 localPosition)
    {
        go.transform.parent = parent;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localRotation = Quaternion.identity;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>Bakes a scene's Grid as the editor saved it: its bounds from Level_Properties, its cells scanned.</summary>
    internal static void Bake(Grid grid) { grid.Start(); grid.Scan(); }

    /// <summary>Gives every unset GUIStyle, texture and clip field a blank placeholder named after it (music
    /// tracks last 60 s, other clips 1 s), unset arrays of them a few placeholders, other unset arrays none
    /// and unset strings "": Unity never leaves a serialized field null.</summary>
    internal static void Fill(Component c, float clipLength = 1)
    {
        if (!(c is MonoBehaviour)) return;
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(c) != null) continue;
            var t = f.FieldType;
            if (t == typeof(string)) f.SetValue(c, "");
            else if (t.IsArray)
            {
                var e = t.GetElementType();
                var items = Array.CreateInstance(e, Placeholder(e, f.Name, clipLength) == null ? 0 : 3);
                for (int i = 0; i < items.Length; i++) items.SetValue(Placeholder(e, f.Name + i, clipLength), i);
                f.SetValue(c, items);
            }
            else if (Placeholder(t, f.Name, clipLength) is object p) f.SetValue(c, p);
        }
    }

    static object Placeholder(Type t, string name, float clipLength) =>
        t == typeof(GUIStyle) ? new GUIStyle { name = name }
        : t == typeof(Texture) || t == typeof(Texture2D) ? new Texture2D(1, 1) { name = name }
        : t == typeof(AudioClip) ? new AudioClip(name, clipLength) : (object)null;
}
