// Part of the plain stand-in for the Unity engine (see README): orthographic cameras, audio, particles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => null;
        public float aspect => (float)Screen.width / Screen.height;
        public float depth { get; set; }
        public float orthographicSize { get; set; } = 5;
        internal static void SendMouseMessages() { }
        public Ray ScreenPointToRay(Vector3 position) => new Ray(position, Vector3.forward);
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying => false;
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class ParticleSystem : Component
    {
        public struct CollisionEvent
        {
            public Vector3 intersection { get; internal set; }
            public Vector3 velocity { get; internal set; }
        }
        public Color startColor { get; set; }
        public int safeCollisionEventSize => 0;
        public int GetCollisionEvents(GameObject go, CollisionEvent[] events) => 0;
    }
}
