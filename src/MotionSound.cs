/*
 * Plays one-shot sounds for a spinning body from its angular speed: above fast_speed the first
 * clip plays once, above slow_speed a random other clip plays once, and falling to slow_speed or
 * below stops the audio and re-arms both flags.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MotionSound : MonoBehaviour
{
    public Transform body;

    public float fast_speed;

    public float slow_speed;

    public AudioClip[] sounds;

    public bool playedslow;

    public bool playedfast;

    public MotionSound()
    {
    }

    public virtual void Start()
    {
        this.playedslow = false;
        this.playedfast = false;
    }

    public virtual void Update()
    {
        if (this.body.rigidbody.angularVelocity.magnitude == 0)
        {
            this.playedfast = false;
            this.playedslow = false;
        }
        if (!(this.body.rigidbody.angularVelocity.magnitude <= this.fast_speed) && !this.playedfast)
        {
            this.audio.PlayOneShot(this.sounds[0]);
            this.playedfast = true;
            // Marking slow as played too keeps a slow clip from firing in the same spin-up.
            this.playedslow = true;
        }
        if (!(this.body.rigidbody.angularVelocity.magnitude <= this.slow_speed))
        {
            if (!this.playedslow)
            {
                // The integer Range excludes its upper bound, so with 4 clips the index is 1 to 3
                // and sounds[0] stays reserved for the fast shot.
                this.audio.PlayOneShot(this.sounds[UnityEngine.Random.Range(1, this.sounds.Length)]);
                this.playedslow = true;
            }
        }
        else
        {
            this.audio.Stop();
            this.playedfast = false;
            this.playedslow = false;
        }
    }
}
