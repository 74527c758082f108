// Part of the plain stand-in for the Unity engine (see README): plain rigid bodies, box colliders and rays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public bool IsSleeping() => false;
        public void WakeUp() { }
        public void AddForce(Vector3 force) { }
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void AddRelativeForce(float x, float y, float z, ForceMode mode) { }
        public void AddRelativeTorque(float x, float y, float z) { }
        public void AddExplosionForce(float force, Vector3 position, float radius) { }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        /// <summary>The box's centre (local) and size, as the host sets them in the inspector.</summary>
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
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
        internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        internal Collider hitCollider;
        public Transform transform => hitCollider == null ? null : hitCollider.transform;
    }

    public struct LayerMask
    {
        /// <summary>Names a layer, as the project's tag manager (the host) does.</summary>
        public static void AddLayer(string name, int layer) { }
        public static int NameToLayer(string name) => -1;
    }

    public static class Physics
    {
        /// <summary>Gravity, a project setting that the host chooses.</summary>
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        internal static void Step(float dt) { }
        public static bool CheckSphere(Vector3 position, float radius, int layerMask) => false;
        public static bool CheckSphere(Vector3 position, float radius) => false;
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = default; return false; }
        public static Collider[] OverlapSphere(Vector3 position, float radius) => new Collider[0];
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) => new RaycastHit[0];
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) => new RaycastHit[0];
    }
}
