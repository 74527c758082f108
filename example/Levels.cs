// The host's part of the Unity editor: the level scenes and the prefabs they instantiate.
using System;
using UnityEngine;

static partial class Scenes
{
    internal static void GreenGulch() { }
    internal static void TheCork() { }
    internal static void LevelBuilder() { }
}
