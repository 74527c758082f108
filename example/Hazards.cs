// The host's part of the Unity editor: the levels' tutorial, hints, hazards, props and ambience.
using System;
using UnityEngine;

static partial class Scenes
{
    /// <summary>Green Gulch's own content beyond the common level: tutorial, hints, water, ambience.</summary>
    internal static void GreenGulchExtras() { }
    /// <summary>The Cork's own content beyond the common level: lava, vents, pipes, props, the core.</summary>
    internal static void TheCorkExtras() { }
}
