// Part of the plain stand-in for the Unity engine (see README): orthographic cameras, audio, particles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Always orthographic: orthographicSize is half the view's height in world units.</summary>
    public class Camera : Behaviour
    {
        static GameObject hovered, pressed;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in UnityHost.SceneObjects())
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                        foreach (var c in go.components) if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }
        public float aspect => (float)Screen.width / Screen.height;
        public float depth { get; set; }
        public float orthographicSize { get; set; } = 5;

        /// <summary>Screen pixels (origin bottom left) and z in front of the camera to world.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + Quaternion.RotateVector(transform.rotation, new Vector3(
            (position.x / Screen.width * 2 - 1) * orthographicSize * aspect, (position.y / Screen.height * 2 - 1) * orthographicSize, position.z));
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = Quaternion.RotateVector(Quaternion.Inverse(transform.rotation), position - transform.position);
            return new Vector3((v.x / (orthographicSize * aspect) + 1) / 2 * Screen.width, (v.y / orthographicSize + 1) / 2 * Screen.height, v.z);
        }
        /// <summary>From the screen point on the camera's plane, straight ahead.</summary>
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Quaternion.RotateVector(transform.rotation, Vector3.forward));

        /// <summary>OnMouseEnter/Exit as the object under the mouse (nearest collider, triggers too) changes;
        /// OnMouseUpAsButton when button 0 goes up over the object it went down on.</summary>
        internal static void SendMouseMessages()
        {
            GameObject over = null;
            var cam = main;
            if (cam != null)
            {
                float nearest = float.PositiveInfinity;
                foreach (var hit in Physics.RaycastAll(cam.ScreenPointToRay(Input.mousePosition), float.PositiveInfinity, ~(1 << 2)))
                    if (hit.distance < nearest) { nearest = hit.distance; over = hit.collider.gameObject; }
            }
            if (hovered != null && !UnityHost.objects.Contains(hovered)) hovered = null;
            if (over != hovered)
            {
                UnityHost.Send(hovered, "OnMouseExit", null);
                UnityHost.Send(over, "OnMouseEnter", null);
                hovered = over;
            }
            if (Input.GetMouseButtonDown(0)) pressed = over;
            if (Input.GetMouseButtonUp(0))
            {
                if (over != null && over == pressed) UnityHost.Send(over, "OnMouseUpAsButton", null);
                pressed = null;
            }
        }
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        float vol = 1, until;
        bool playing;
        public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
        public float pitch { get; set; } = 1;
        public bool loop { get; set; }
        public bool mute { get; set; }
        /// <summary>From Play until the clip's length has passed in real time (for ever when looping), or Stop.</summary>
        public bool isPlaying => playing && (loop || Time.realtimeSinceStartup < until);
        public void Play()
        {
            playing = clip != null;
            until = Time.realtimeSinceStartup + (clip == null ? 0 : clip.length);
        }
        public void Stop() => playing = false;
        /// <summary>No sound is made: one-shots and clips at a point leave nothing to be seen.</summary>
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
