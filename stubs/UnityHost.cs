// Part of the plain stand-in for the Unity engine (see README): the player loop. UnityHost is the one class
// through which the host (example/) and the tests register scenes, run frames and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static object pendingLevel;
        internal static int frameCount;
        internal static float fixedTime;

        /// <summary>Where the scripts' output (Debug.Log, print, errors) goes.</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Called with the scene's name after each scene load.</summary>
        public static Action<string> SceneLoaded;
        /// <summary>Set when the game calls Application.Quit.</summary>
        public static bool QuitRequested;

        /// <summary>Forgets every scene, object, coroutine, input and setting: a fresh player.</summary>
        public static void Reset()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            objects.Clear(); coroutines.Clear(); doomed.Clear(); scenes.Clear();
            pendingLevel = null; loading = false; QuitRequested = false; frameCount = 0; fixedTime = 0;
            Time.time = Time.realtimeSinceStartup = 0; Time.timeScale = 1; Time.deltaTime = 1f / 60;
            Application.loadedLevel = -1; Application.loadedLevelName = "";
            PlayerPrefs.Open(null);
            ResetDevices();
        }

        /// <summary>Registers a scene in build order; build makes its objects as the editor saved them.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Loads a scene now, as the player does at start and the editor's Play button.</summary>
        public static bool LoadScene(object level)
        {
            int index = level is int i ? i : scenes.FindIndex(s => s.name == (string)level);
            if (index < 0 || index >= scenes.Count)
            {
                Output("No scene registered as " + level + "; nothing loaded");
                return false;
            }
            // Old objects are only flagged destroyed, with no OnDisable or OnDestroy, and none
            // survive; Unity sends both messages on unload and keeps DontDestroyOnLoad objects.
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); doomed.Clear();
            loading = true;
            try { scenes[index].build(); }
            finally { loading = false; }
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            foreach (var go in objects.ToArray()) if (go.transform.parentT == null) Refresh(go);
            SceneLoaded?.Invoke(scenes[index].name);
            return true;
        }

        /// <summary>Marks a built object as a prefab: an asset outside the scene that scripts instantiate.</summary>
        public static GameObject Prefab(GameObject go) { go.asset = true; return go; }

        /// <summary>Runs one frame of 1/60 s of real time.</summary>
        public static void Frame()
        {
            // Every frame is a fixed 1/60 s, whereas Unity measures the real time since the last
            // frame.
            float real = 1f / 60;
            Time.realtimeSinceStartup += real;
            Time.deltaTime = real * Time.timeScale;
            Time.time += Time.deltaTime;
            BeginInput();
            // 1. Start
            foreach (var b in Live()) EnsureStarted(b);
            // 2. fixed steps with physics
            float frameDelta = Time.deltaTime;
            // The fixed step is always 0.02 s here, whereas Unity reads Time.fixedDeltaTime, which
            // scripts may change.
            while (fixedTime + 0.02f <= Time.time + 1e-5f)
            {
                fixedTime += 0.02f;
                Time.deltaTime = 0.02f;
                foreach (var b in Live()) { EnsureStarted(b); if (b.live) Call(b, "FixedUpdate", null); }
                Physics.Step(0.02f);
                Resume(c => c.wait is WaitForFixedUpdate);
            }
            Time.deltaTime = frameDelta;
            // 3. mouse messages, Update
            Camera.SendMouseMessages();
            // No LateUpdate pass follows, whereas Unity calls LateUpdate on enabled scripts after
            // Update.
            foreach (var b in Live()) { EnsureStarted(b); if (b.live) Call(b, "Update", null); }
            // 4. coroutines
            Resume(c => c.wait is WaitForSeconds ? Time.time >= c.until
                : c.wait is Coroutine w ? w.done || w.owner == null || w.owner.destroyed
                : !(c.wait is WaitForFixedUpdate));
            // 5. OnGUI
            GUI.RunFrame(Live().FindAll(b => FindMethod(b.GetType(), "OnGUI") != null));
            // 6. destroys, scene load
            for (int i = 0; i < doomed.Count; i++)
                if (doomed[i].due <= Time.time) { var o = doomed[i].obj; doomed.RemoveAt(i--); DestroyNow(o); }
            EndInput();
            frameCount++;
            if (pendingLevel != null) { var level = pendingLevel; pendingLevel = null; LoadScene(level); }
        }

        public static void Frames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Frame(); }
        public static void Seconds(float s) => Frames((int)Math.Round(s * 60));

        internal static void RequestLoad(object level) => pendingLevel = level;

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (var go in objects.ToArray()) if (go.InScene) yield return go;
        }

        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
                if (go.InScene && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray()) if (c is MonoBehaviour b && b.live) list.Add(b);
            return list;
        }

        static void EnsureStarted(MonoBehaviour b)
        {
            if (b.started || !b.live) return;
            b.started = true;
            Call(b, "Start", null);
        }

        /// <summary>Brings the behaviours under go in line with their object's activity: Awake, OnEnable, OnDisable.</summary>
        internal static void Refresh(GameObject go)
        {
            if (loading || go == null || !go.InScene) return;
            bool active = go.activeInHierarchy;
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed) continue;
                if (active && !b.awoken) { b.awoken = true; Call(b, "Awake", null); active = go.activeInHierarchy; }
                bool want = active && b.enabled && !b.destroyed;
                if (want && !b.live) { b.live = true; Call(b, "OnEnable", null); }
                else if (!want && b.live) { b.live = false; Call(b, "OnDisable", null); }
                if (!active) b.StopAllCoroutines();
            }
            foreach (var t in go.transform.children.ToArray()) Refresh(t.gameObject);
        }

        /// <summary>Sends a message to every enabled script of an active object.</summary>
        internal static void Send(GameObject go, string message, object arg)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour b && b.live) Call(b, message, arg);
        }

        internal static void Call(MonoBehaviour b, string message, object arg)
        {
            var m = FindMethod(b.GetType(), message);
            if (m == null || b.destroyed) return;
            try
            {
                var result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator e) Run(b, e, null);
            }
            catch (Exception e) { Report(e); }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
            return methods[(type, name)] = m;
        }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            var frame = new System.Diagnostics.StackTrace(e).GetFrame(0)?.GetMethod();
            Output(e.GetType().Name + ": " + e.Message + (frame == null ? "" : " (at " + frame.DeclaringType?.Name + "." + frame.Name + ")"));
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Output("Coroutine not run: " + owner.name + " is inactive");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = name };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
                c.wait = c.routine.Current;
                c.frame = frameCount;
                if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
            }
            catch (Exception e) { c.done = true; Report(e); }
        }

        static void Resume(Predicate<Coroutine> ready)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                // Any yielded value other than WaitForSeconds, a Coroutine or WaitForFixedUpdate,
                // WaitForEndOfFrame included, resumes only after Update in a later frame; Unity
                // resumes WaitForEndOfFrame at the end of the same frame.
                if ((c.frame < frameCount || c.wait is WaitForFixedUpdate) && ready(c)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if ((object)obj != null && !obj.destroyed) doomed.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
                foreach (var c in go.components.ToArray()) DestroyNow(c);
                go.destroyed = true;
                go.transform.parentT?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b)
                {
                    // A destroyed script gets OnDisable but never OnDestroy, which Unity sends to
                    // an awoken script.
                    if (b.live) { b.live = false; Call(b, "OnDisable", null); }
                    b.StopAllCoroutines();
                }
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }
    }
}
