// Part of the plain stand-in for the Unity engine (see README): the player's settings file, as the host
// chooses it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        /// <summary>Keeps PlayerPrefs in this file (null: in memory only), loading what it holds.</summary>
        public static void PrefsFile(string path) => PlayerPrefs.Open(path);

        /// <summary>Every PlayerPrefs key with its int, float or string value.</summary>
        public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.All;
    }
}
