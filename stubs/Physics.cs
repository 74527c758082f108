// Part of the plain stand-in for the Unity engine (see README): plain rigid bodies, box colliders and rays.
// No physics engine: bodies of mass 1 move in fixed steps, boxes are axis-aligned, contacts stop motion and turn bodies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

    public class Rigidbody : Component
    {
        internal Vector3 pending; // velocity change from forces, applied at the next step
        internal float still;     // seconds spent nearly still
        internal Vector3 moved;   // how far the last step moved it

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        /// <summary>True after half a second nearly still; it only reports, a sleeping body still moves when pushed.</summary>
        public bool IsSleeping() => still >= 0.5f;
        public void WakeUp() => still = 0;
        /// <summary>Force: F over one fixed step (0.02 s); Impulse: F at once (mass 1).</summary>
        public void AddForce(Vector3 force) => Add(force, ForceMode.Force);
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void AddRelativeForce(float x, float y, float z, ForceMode mode) => Add(Quaternion.RotateVector(transform.rotation, new Vector3(x, y, z)), mode);
        /// <summary>A torque in the body's own axes, as a Force on a body of inertia 1.</summary>
        public void AddRelativeTorque(float x, float y, float z) => angularVelocity += Quaternion.RotateVector(transform.rotation, new Vector3(x, y, z)) * 0.02f;
        /// <summary>A Force away from the centre, falling off linearly to nothing at the radius.</summary>
        public void AddExplosionForce(float force, Vector3 position, float radius)
        {
            var d = transform.position - position;
            if (d.magnitude > radius) return;
            Add((d.magnitude > 0 ? d.normalized : Vector3.up) * force * (1 - d.magnitude / radius), ForceMode.Force);
        }
        void Add(Vector3 force, ForceMode mode) { pending += mode == ForceMode.Impulse ? force : force * 0.02f; still = 0; }

        internal void Integrate(float dt)
        {
            moved = Vector3.zero;
            if (isKinematic) return;
            var v = velocity + pending + (useGravity ? Physics.gravity * dt : Vector3.zero);
            pending = Vector3.zero;
            velocity = Free(v * (1 / (1 + drag * dt)), 2);
            var w = Free(angularVelocity * (1 / (1 + angularDrag * dt)), 16);
            angularVelocity = w;
            moved = velocity * dt;
            transform.position += moved;
            if (w.magnitude > 0) transform.rotation = Quaternion.Multiply(Quaternion.AngleAxis(w.magnitude * dt * 57.29578f, w), transform.rotation);
        }

        /// <summary>v without the axes frozen by constraints, from the X flag given (2 position, 16 rotation).</summary>
        internal Vector3 Free(Vector3 v, int x) => new Vector3(
            ((int)constraints & x) != 0 ? 0 : v.x, ((int)constraints & x * 2) != 0 ? 0 : v.y, ((int)constraints & x * 4) != 0 ? 0 : v.z);
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        /// <summary>The box's size around the object's position, as the host sets it in the inspector.</summary>
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>The Rigidbody on this object or its nearest ancestor.</summary>
        internal Rigidbody body
        {
            get
            {
                for (var t = transform; t != null; t = t.parentT) { var rb = t.go.GetComponent<Rigidbody>(); if (rb != null) return rb; }
                return null;
            }
        }
        internal Vector3 Centre => transform.position;
        /// <summary>Half extents of the scaled box turned by the quarter turns nearest its rotation (so a spinning box
        /// keeps its size rather than knocking what rests on it).</summary>
        internal Vector3 Half
        {
            get
            {
                var s = Vector3.Scale(transform.lossyScale, size) * 0.5f; var q = transform.rotation;
                return Physics.Square(Quaternion.RotateVector(q, new Vector3(s.x, 0, 0))) + Physics.Square(Quaternion.RotateVector(q, new Vector3(0, s.y, 0)))
                    + Physics.Square(Quaternion.RotateVector(q, new Vector3(0, 0, s.z)));
            }
        }
        internal bool Live => enabled && !destroyed && go.InScene && go.activeInHierarchy;
        internal GameObject Owner => body != null ? body.go : go;
    }

    public struct ContactPoint
    {
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject == null ? null : gameObject.transform;
    }

    public struct Ray
    {
        internal Vector3 origin, direction;
        internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        internal Collider collider;
        internal float distance;
        /// <summary>The hit collider's Rigidbody's transform, or the collider's own.</summary>
        public Transform transform => collider == null ? null : collider.Owner.transform;
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
            { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
        /// <summary>Names a layer, as the project's tag manager (the host) does.</summary>
        public static void AddLayer(string name, int layer) => layers[name] = layer;
        public static int NameToLayer(string name) => layers.TryGetValue(name, out var l) ? l : -1;
    }

    public static class Physics
    {
        const int DefaultMask = ~(1 << 2);
        const float Skin = 0.01f;
        static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>(), touches = new HashSet<(Collider, Collider)>();

        /// <summary>Gravity, a project setting that the host chooses.</summary>
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        static List<Collider> Colliders(int mask)
        {
            var list = new List<Collider>();
            foreach (var go in UnityHost.SceneObjects())
                if (go.activeInHierarchy && (mask & 1 << go.layer) != 0)
                    foreach (var c in go.components) if (c is Collider col && col.enabled) list.Add(col);
            return list;
        }

        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        /// <summary>v's length along the axis it lies nearest.</summary>
        internal static Vector3 Square(Vector3 v) { var a = Abs(v); return Axis(a.x >= a.y && a.x >= a.z ? 0 : a.y >= a.z ? 1 : 2, v.magnitude); }
        static float At(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
        static Vector3 Axis(int i, float s) => new Vector3(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0);
        /// <summary>From a point to the nearest point of a box d away with half extents h.</summary>
        static Vector3 Outside(Vector3 d, Vector3 h) => d - new Vector3(Mathf.Clamp(d.x, -h.x, h.x), Mathf.Clamp(d.y, -h.y, h.y), Mathf.Clamp(d.z, -h.z, h.z));

        /// <summary>Moves the bodies, stops solid contacts, then sends the trigger and collision messages.</summary>
        internal static void Step(float dt)
        {
            foreach (var go in UnityHost.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToArray()) if (c is Rigidbody rb) rb.Integrate(dt);
            // Overlapping pairs, found by sweeping the boxes sorted by their left edge. Solid boxes already touch
            // within Skin, so that a body resting on another stays in contact from step to step.
            var all = Colliders(~0);
            int count = all.Count;
            var bodies = all.ConvertAll(c => c.body);
            Vector3[] mid = new Vector3[count], half = new Vector3[count];
            float[] left = new float[count];
            int[] order = new int[count];
            for (int i = 0; i < count; i++) { mid[i] = all[i].Centre; half[i] = all[i].Half; left[i] = mid[i].x - half[i].x; order[i] = i; }
            Array.Sort(left, order);
            var g = Abs(gravity);
            int down = g.y >= g.x && g.y >= g.z ? 1 : g.x >= g.z ? 0 : 2;
            var nowTriggers = new HashSet<(Collider, Collider)>();
            var contacts = new List<(Collider a, Collider b, Rigidbody ra, Rigidbody rb, Vector3 normal, float reach, float low, Vector3 va, Vector3 vb)>();
            for (int s = 0; s < count; s++)
                for (int t = s + 1; t < count && left[t] < mid[order[s]].x + half[order[s]].x + Skin; t++)
                {
                    int i = Math.Min(order[s], order[t]), j = Math.Max(order[s], order[t]);
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if (ra == null && rb == null || ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    Vector3 d = mid[j] - mid[i], reach = half[i] + half[j] + (trigger ? Vector3.zero : Vector3.one * Skin);
                    if (Math.Abs(d.x) >= reach.x || Math.Abs(d.y) >= reach.y || Math.Abs(d.z) >= reach.z) continue;
                    if (trigger) { nowTriggers.Add((a, b)); continue; }
                    // Kinematic and static colliders do not collide with each other.
                    if ((ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    // The contact's axis: of those along which the boxes were apart before this step's motion, the one
                    // they were nearest touching on, the gravity axis winning within Skin (so a body sliding over a row
                    // of boxes stays on top); else the one of least depth.
                    Vector3 back = d - (rb == null ? Vector3.zero : rb.moved) + (ra == null ? Vector3.zero : ra.moved);
                    int k = -1; float best = 0;
                    for (int n = 0; n < 3; n++)
                    {
                        float was = At(reach, n) - Math.Abs(At(back, n)), score = was + (n == down ? Skin : 0);
                        if (was <= Skin + 1e-4f && (k < 0 || score > best)) { k = n; best = score; }
                    }
                    if (k < 0)
                        for (int n = 0; n < 3; n++)
                        {
                            float depth = At(reach, n) - Math.Abs(At(d, n));
                            if (k < 0 || depth < best) { k = n; best = depth; }
                        }
                    contacts.Add((a, b, ra, rb, Axis(k, At(d, k) < 0 ? -1 : 1), At(half[i] + half[j], k), Vector3.Dot(mid[i] + mid[j], gravity),
                        ra == null ? Vector3.zero : ra.velocity, rb == null ? Vector3.zero : rb.velocity));
                }
            // A few passes, lowest contacts first, push the moving bodies apart along each contact's normal (from a
            // toward b) and stop their closing motion. Of two moving bodies the upper rests on the lower; side by side
            // they share. The stopped motion also turns each (inertia 1), pushing at the point of the other box
            // nearest its centre: a body resting over its support keeps still, one struck off its centre turns.
            contacts.Sort((p, q) => q.low.CompareTo(p.low));
            for (int pass = 0; pass < 3; pass++)
                foreach (var (a, b, ra, rb, normal, reach, _, _, _) in contacts)
                {
                    bool da = ra != null && !ra.isKinematic, db = rb != null && !rb.isKinematic;
                    float below = Vector3.Dot(normal, gravity); // > 0: b lies below a
                    float sa = !db ? 1 : !da ? 0 : below > 0 ? 1 : below < 0 ? 0 : 0.5f, sb = 1 - sa;
                    float pen = Math.Max(0, reach - Vector3.Dot(b.Centre - a.Centre, normal));
                    Vector3 va = ra == null ? Vector3.zero : ra.velocity, vb = rb == null ? Vector3.zero : rb.velocity;
                    float closing = Math.Min(0, Vector3.Dot(vb - va, normal));
                    // The velocity change the contact makes on a (b gets the opposite); what turns them leaves out the
                    // one step of gravity that a body at rest presses with.
                    Vector3 push = normal * closing, turn = normal * Math.Min(0, closing + gravity.magnitude * dt);
                    if (da)
                    {
                        ra.angularVelocity += ra.Free(Vector3.Cross(Outside(b.Centre - ra.transform.position, b.Half), turn), 16);
                        ra.transform.position -= ra.Free(normal * pen * sa, 2); ra.velocity = ra.Free(va + push * sa, 2);
                    }
                    if (db)
                    {
                        rb.angularVelocity += rb.Free(Vector3.Cross(Outside(a.Centre - rb.transform.position, a.Half), turn * -1), 16);
                        rb.transform.position += rb.Free(normal * pen * sb, 2); rb.velocity = rb.Free(vb - push * sb, 2);
                    }
                }
            foreach (var go in UnityHost.SceneObjects())
                foreach (var c in go.components)
                    if (c is Rigidbody body) body.still = body.velocity.magnitude < 0.005f && body.angularVelocity.magnitude < 0.005f ? body.still + dt : 0;
            // Messages, each pair checked again as scripts may have switched things off meanwhile.
            foreach (var (a, b) in nowTriggers)
            {
                if (!a.Live || !b.Live) continue;
                string message = triggers.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Tell(a, message, b); Tell(b, message, a);
            }
            var nowTouches = new HashSet<(Collider, Collider)>();
            foreach (var (a, b, ra, rb, normal, _, _, va, vb) in contacts)
            {
                nowTouches.Add((a, b));
                if (touches.Contains((a, b)) || !a.Live || !b.Live) continue;
                Tell(a, "OnCollisionEnter", new Collision { relativeVelocity = vb - va, rigidbody = rb, gameObject = b.Owner,
                    contacts = new[] { new ContactPoint { normal = normal * -1 } } });
                Tell(b, "OnCollisionEnter", new Collision { relativeVelocity = va - vb, rigidbody = ra, gameObject = a.Owner,
                    contacts = new[] { new ContactPoint { normal = normal } } });
            }
            // A pair that stopped overlapping says so; one whose collider went away is dropped, as Unity does.
            var alive = new HashSet<Collider>(all);
            foreach (var (a, b) in triggers)
                if (!nowTriggers.Contains((a, b)) && alive.Contains(a) && alive.Contains(b) && a.Live && b.Live) { Tell(a, "OnTriggerExit", b); Tell(b, "OnTriggerExit", a); }
            triggers = nowTriggers; touches = nowTouches;
        }

        /// <summary>Sends a message to the collider's object and to its Rigidbody's object if that is another.</summary>
        static void Tell(Collider self, string message, object arg)
        {
            UnityHost.Send(self.go, message, arg);
            if (self.Owner != self.go) UnityHost.Send(self.Owner, message, arg);
        }

        /// <summary>The distance along the ray to the box, false if it misses or starts inside.</summary>
        static bool Hit(Collider c, Ray ray, float distance, out float t)
        {
            Vector3 centre = c.Centre, half = c.Half;
            float near = float.NegativeInfinity, far = distance;
            t = 0;
            for (int n = 0; n < 3; n++)
            {
                float o = At(ray.origin, n), dir = At(ray.direction, n), lo = At(centre, n) - At(half, n), hi = At(centre, n) + At(half, n);
                if (Math.Abs(dir) < 1e-9f) { if (o < lo || o > hi) return false; continue; }
                float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
            }
            t = near;
            return near >= 0 && near <= far;
        }

        static bool Touches(Collider c, Vector3 p, float r)
        {
            Vector3 d = p - c.Centre, h = c.Half;
            var outside = new Vector3(Math.Max(0, Math.Abs(d.x) - h.x), Math.Max(0, Math.Abs(d.y) - h.y), Math.Max(0, Math.Abs(d.z) - h.z));
            return outside.magnitude <= r;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) => Colliders(layerMask).Exists(c => Touches(c, position, radius));
        public static bool CheckSphere(Vector3 position, float radius) => CheckSphere(position, radius, DefaultMask);
        public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders(~0).FindAll(c => Touches(c, position, radius)).ToArray();

        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders(layerMask))
                if (Hit(c, ray, distance, out float t)) hits.Add(new RaycastHit { collider = c, distance = t });
            return hits.ToArray();
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) => RaycastAll(new Ray(origin, direction), distance, layerMask);
        /// <summary>The nearest hit; hit stays default (null transform) when nothing is hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            hit = default;
            foreach (var h in RaycastAll(ray, distance, layerMask)) if (hit.collider == null || h.distance < hit.distance) hit = h;
            return hit.collider != null;
        }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => Raycast(ray, out hit, distance, DefaultMask);
    }
}
