// Part of the plain stand-in for the Unity engine (see README): the object model — Object, GameObject,
// Component, Behaviour, MonoBehaviour with its coroutines, and Transform. Written from the callers in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives the short type name, as in "Manager (GameObject)", unlike Unity, which uses the
        /// full name, as in "Manager (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation);
        public static void Destroy(Object obj) => UnityHost.QueueDestroy(obj, 0f);
        public static void Destroy(Object obj, float t) => UnityHost.QueueDestroy(obj, t);

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in UnityHost.SceneObjects())
            {
                if (type == typeof(GameObject)) { found.Add(go); continue; }
                foreach (var c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            var result = (Object[])Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result[i] = found[i];
            return result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, asset;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            UnityHost.objects.Add(this);
        }

        internal void Attach(Component c) { c.go = this; c.name = name; components.Add(c); }
        internal bool InScene => !destroyed && !transform.root.gameObject.asset;

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
        public bool active => activeInHierarchy;
        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            UnityHost.Refresh(this);
        }
        public bool CompareTag(string t) => tag == t;

        /// <summary>Adds a component, as the editor's inspector (the host) does.</summary>
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            UnityHost.Refresh(this);
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in components) if (c.GetType().Name == type) return c;
            return null;
        }
        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            var c = GetComponent(type);
            if (c != null) return c;
            foreach (var t in transform.children)
            {
                c = t.gameObject.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            Collect(type, includeInactive, found);
            var result = (Component[])Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result[i] = found[i];
            return result;
        }
        void Collect(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in components) if (type.IsInstanceOfType(c)) found.Add(c);
            foreach (var t in transform.children) t.gameObject.Collect(type, includeInactive, found);
        }

        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public static GameObject Find(string name)
        {
            foreach (var go in UnityHost.SceneObjects())
                if (go.activeInHierarchy && (go.name == name || (name.Contains("/") && go.Path() == name.TrimStart('/')))) return go;
            return null;
        }
        string Path() => transform.parentT == null ? name : transform.parentT.gameObject.Path() + "/" + name;
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that is not defined gives null here, and an empty array from
        /// FindGameObjectsWithTag, unlike Unity, which throws for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in UnityHost.SceneObjects()) if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (var go in UnityHost.SceneObjects()) if (go.activeInHierarchy && go.tag == tag) found.Add(go);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go == null ? null : go.transform;
        public string tag => go.tag;
        public bool active { set => go.SetActive(value); }

        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component[] GetComponentsInChildren(Type type) => go.GetComponentsInChildren(type, false);

        public AudioSource audio => go.GetComponent<AudioSource>();
        public Camera camera => go.GetComponent<Camera>();
        public Collider collider => go.GetComponent<Collider>();
        public Renderer renderer => go.GetComponent<Renderer>();
        public Rigidbody rigidbody => go.GetComponent<Rigidbody>();
        public ParticleSystem particleSystem => go.GetComponent<ParticleSystem>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled == value) return; isEnabled = value; if (go != null) UnityHost.Refresh(go); }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => UnityHost.Run(this, routine, null);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = UnityHost.FindMethod(GetType(), methodName);
            if (m == null) { Debug.Log("No coroutine method named " + methodName + " on " + GetType().Name); return null; }
            object result;
            try
            {
                result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (Exception e) { UnityHost.Report(e); return null; }
            return result is IEnumerator e2 ? UnityHost.Run(this, e2, methodName) : null;
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var c in UnityHost.coroutines) if (c.owner == (object)this && c.methodName == methodName) c.done = true;
        }
        public void StopAllCoroutines()
        {
            foreach (var c in UnityHost.coroutines) if (c.owner == (object)this) c.done = true;
        }
    }

    public class Transform : Component
    {
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform root => parentT == null ? this : parentT.root;

        /// <summary>Position, rotation and scale under the parent, as the host places children.</summary>
        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRot : Quaternion.Multiply(parentT.rotation, localRot);
            set => localRot = parentT == null ? value : Quaternion.Multiply(Quaternion.Inverse(parentT.rotation), value);
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);

        internal Vector3 TransformPoint(Vector3 p) => position + Quaternion.RotateVector(rotation, Vector3.Scale(lossyScale, p));
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = Quaternion.RotateVector(Quaternion.Inverse(rotation), p - position);
            var s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public Transform parent
        {
            get => parentT;
            set
            {
                var pos = position; var rot = rotation; var scale = lossyScale;
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
                var ps = value == null ? Vector3.one : value.lossyScale;
                localScl = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
                position = pos; rotation = rot;
                UnityHost.Refresh(go);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => Find(name);
        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (c.go.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void Rotate(Vector3 eulerAngles) => localRot = Quaternion.Multiply(localRot, Quaternion.Euler(eulerAngles));
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + Quaternion.RotateVector(q, position - point);
            rotation = Quaternion.Multiply(q, rotation);
        }
    }

    /// <summary>Instantiate: clones a hierarchy, copying the fields that the editor would serialize.</summary>
    static class Cloner
    {
        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(src, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            clone.name = src.name + "(Clone)";
            foreach (var c in clone.components) c.name = clone.name;
            clone.transform.localPos = position;
            clone.transform.localRot = rotation;
            clone.transform.localScl = src.transform.localScl;
            UnityHost.Refresh(clone);
            return original is GameObject ? clone : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.self = src.self;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPos = src.transform.localPos;
            go.transform.localRot = src.transform.localRot;
            go.transform.localScl = src.transform.localScl;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.parentT = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            for (var t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    // For script types only public fields are copied, so a private field marked
                    // SerializeField keeps its initial value in the clone, unlike Unity, which
                    // copies it.
                    if (engine ? !Plain(f.FieldType) : !f.IsPublic) continue;
                    f.SetValue(to, Copy(f.GetValue(from), map));
                }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static bool Plain(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray;

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Copy(a.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) list.Add(Copy(e, map));
                    return list;
            }
            var type = v.GetType();
            // An object of a class not marked Serializable is passed on as the same reference, so
            // original and clone share it, whereas Unity does not carry such a field over to the
            // clone.
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(Object).Assembly) return v;
            var copy = Activator.CreateInstance(type, true);
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                f.SetValue(copy, Copy(f.GetValue(v), map));
            return copy;
        }
    }
}
