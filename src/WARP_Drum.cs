/*
 * Runs one lit bomb from spawn to detonation: a countdown, a "warble" phase that marks nearby
 * ores, then an explosion that frees those ores to fall. Start lights the fuse, and Countdown
 * waits, starts the glow, the warble sound and TagOres, then stops TagOres and calls SelfDestruct.
 * TagOres and SelfDestruct share tagged_ores, which records every ore found in range during the
 * warble. Collisions with other bombs, ore, water and lava can end the fuse early through
 * SelfDestruct or KillFuse. Water and lava also swap the explosion effect or sound that
 * SelfDestruct later plays.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WARP_Drum : Bomb_Default
{
    /// <summary>
    /// Prefab spawned at the bomb's position when it detonates, together with the explosion effect.
    /// </summary>
    public Transform Warbles;
    public AudioClip Warbles_fx;
    public AudioClip Boom_fx;
    public MeshRenderer Glow;
    public AudioClip TimerSound;
    /// <summary>
    /// Same length and order as the ore snapshot taken when TagOres starts; a slot stays null
    /// unless that ore entered range during the warble.
    /// </summary>
    private GameObject[] tagged_ores;
    /// <summary>
    /// Seconds before detonation at which the warble starts; with Fuse_Time 10 and 3 here, warbling
    /// runs from 7 s to 10 s.
    /// </summary>
    public float warbleLength = 3;
    /// <summary>
    /// Scales the base tagging radius of 5, so 1.5 gives 7.5 world units.
    /// </summary>
    public float rangeMult = 1;
    /// <summary>
    /// When set, a once-per-second timer sound plays while the fuse burns, and ActivateRedFuse
    /// leaves the fuse visuals alone.
    /// </summary>
    public bool fuseometer;
    /// <summary>
    /// Indexed 0 to 4 by the seconds left in FuseOMeter, so it needs at least five entries once
    /// Fuse_Time reaches 20.
    /// </summary>
    public Color[] fuseometerColors;
    
    public override void Start()
    {
        // Cleared before LightFuse so that its guard lets the countdown start.
        fuse_lit = false;
        // Spawn time is the priority, so a bomb spawned earlier holds a smaller value than one
        // spawned later; it is copied to the Priority component for other scripts to read.
        priority = Time.time;
        gameObject.GetComponent<Priority>().priority = priority;
        manager = GameObject.FindWithTag("Manager").GetComponent<Game_Manager>();
        level_properties = GameObject.FindWithTag("MainCamera").GetComponent<Level_Properties>();
        LightFuse();
        manager.RegisterBomb(gameObject);
        StartCoroutine(OutOfBoundsCheck());
        in_pipe = false;
        // Default effect; entering water replaces it with the submerged one before SelfDestruct
        // uses it.
        explosion_fx = explosion_bomb;
        Glow = (MeshRenderer) transform.FindChild("bomb_glow").GetComponent(typeof(MeshRenderer));
        // Started directly rather than by name, so KillFuse's StopCoroutine calls by string do not
        // stop it.
        StartCoroutine(FuseOMeter());
        ((TrailRenderer) transform.FindChild("trail").GetComponent(typeof(TrailRenderer))).autodestruct = false;
        temp_emissive = transform.Find("heat_emmisive");
        temp_emissive.gameObject.SetActive(false);
        // Default explosion sound; water and lava triggers overwrite it with their own sets.
        sound_fx = explode_sounds[UnityEngine.Random.Range(0, explode_sounds.Length)];
    }
    
    /// <summary>
    /// Guarded by fuse_lit, so repeated calls from collisions do not start a second Countdown or
    /// Timer.
    /// </summary>
    public override void LightFuse()
    {
        if (!fuse_lit)
        {
            // Started by name so KillFuse can stop it with StopCoroutine("Countdown").
            StartCoroutine("Countdown");
            if (fuseometer) StartCoroutine("Timer");
            fuse_lit = true;
        }
    }
    
    public override void ActivateRedFuse()
    {
        // The else pairs with the quality test, so both branches run only when there is no
        // fuseometer and the fuse is lit; lower quality levels have no blur objects to swap.
        if (!fuseometer && fuse_lit) if ((QualitySettings.GetQualityLevel() < 2))
        {
            w_glow.SetActive(false);
            w_fuse.SetActive(false);
            r_glow.SetActive(true);
            r_fuse.SetActive(true);
        }
        else
        {
            w_glow.SetActive(false);
            w_blur.SetActive(false);
            w_fuse.SetActive(false);
            r_glow.SetActive(true);
            r_blur.SetActive(true);
            r_fuse.SetActive(true);
        }
    }
    
    /// <summary>
    /// Replays TimerSound once a second until KillFuse stops it by name; the volume is read once,
    /// so a later settings change does not affect a running timer.
    /// </summary>
    private IEnumerator Timer()
    {
        audio.clip = TimerSound;
        audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1F);
        while (true)
        {
            audio.Play();
            yield return new WaitForSeconds(1);
        }
    }
    
    /// <summary>
    /// Hides both fuse models and shows the meter, then recolours its light and particles every
    /// frame by remaining time. With Fuse_Time 12 it starts at colour 2, moves to 1 after about 2 s
    /// and to 0 after about 7 s. It counts down with its own frame-time total and does not react to
    /// KillFuse.
    /// </summary>
    public override IEnumerator FuseOMeter()
    {
        transform.FindChild("whitefuse_glow").gameObject.SetActive(false);
        transform.FindChild("whitefuse").gameObject.SetActive(false);
        transform.FindChild("redfuse_glow").gameObject.SetActive(false);
        transform.FindChild("redfuse").gameObject.SetActive(false);
        transform.FindChild("fusemeter").gameObject.SetActive(true);
        ParticleSystem particles = (ParticleSystem) transform.FindChild("fusemeter").gameObject.GetComponent(typeof(ParticleSystem));
        Light light = (Light) transform.FindChild("fusemeter").FindChild("fuseglow").gameObject.GetComponent(typeof(Light));
        float lifetime = Fuse_Time;
        while (lifetime > 0)
        {
            if (lifetime < 5)
            {
                light.color = fuseometerColors[0];
                particles.startColor = fuseometerColors[0];
            }
            else if (lifetime < 10)
            {
                light.color = fuseometerColors[1];
                particles.startColor = fuseometerColors[1];
            }
            else if (lifetime < 15)
            {
                light.color = fuseometerColors[2];
                particles.startColor = fuseometerColors[2];
            }
            else if (lifetime < 20)
            {
                light.color = fuseometerColors[3];
                particles.startColor = fuseometerColors[3];
            }
            else
            {
                light.color = fuseometerColors[4];
                particles.startColor = fuseometerColors[4];
            }
            lifetime -= Time.deltaTime;
            yield return null;
        }
    }
    
    /// <summary>
    /// Each frame it moves the tint a fraction of the remaining way to white, with the fraction
    /// growing from 0 to 1/4 over Fuse_Time. With Fuse_Time 10, one second in it moves 1/40 of the
    /// gap, so the glow brightens quickly at first and then eases.
    /// </summary>
    private IEnumerator Glow_Grow()
    {
        var t = Time.time;
        Color tint = Color.black;
        while (Time.time < t + Fuse_Time)
        {
            tint = Color.Lerp(Glow.material.GetColor("_TintColor"), Color.white, (Time.time - t) / (4 * Fuse_Time));
            Glow.material.SetColor("_TintColor", tint);
            yield return null;
        }
    }
    
    /// <summary>
    /// Drives the whole fuse: wait until the warble point, warble while tagging ores, then
    /// detonate. With Fuse_Time 10 and warbleLength 3, tagging runs from 7 s to 10 s and
    /// SelfDestruct runs at 10 s.
    /// </summary>
    private IEnumerator Countdown()
    {
        yield return new WaitForSeconds(Fuse_Time - warbleLength);
        StartCoroutine("Glow_Grow");
        Transform clone;
        // A separate audio object plays the sound at this spot, and Time_Destruct removes it after
        // the clip's length.
        clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
        clone.audio.clip = Warbles_fx;
        // The field object is shown only during the warble; KillFuse hides it again.
        transform.FindChild("field").gameObject.SetActive(true);
        clone.audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1F);
        clone.audio.Play();
        ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
        // Started by name so it can be stopped by the same string below and in KillFuse.
        StartCoroutine("TagOres");
        yield return new WaitForSeconds(warbleLength);
        // Tagging stops before detonation, so tagged_ores is fixed when SelfDestruct reads it.
        StopCoroutine("TagOres");//set off the bomb
        clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
        clone.audio.clip = Boom_fx;
        clone.audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1F);
        clone.audio.Play();
        ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
        SelfDestruct();
    }
    
    /// <summary>
    /// Takes one snapshot of all ores, then every 0.1 s finds colliders tagged Ore within 5 ×
    /// rangeMult. It matches each one to its snapshot index so tagged_ores keeps that order. Ores
    /// created after the snapshot never match. An ore that stays in range is tagged again and gets
    /// a new Wiggle on every pass, so wiggles can overlap.
    /// </summary>
    public override IEnumerator TagOres()
    {
        GameObject[] ores = GameObject.FindGameObjectsWithTag("Ore");
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, 5 * rangeMult);
        tagged_ores = new GameObject[ores.Length];
        while (true)
        {
            hitColliders = Physics.OverlapSphere(transform.position, 5 * rangeMult);
            for (int i = 0; i < hitColliders.Length; i++)
            {
                if (hitColliders[i].tag == "Ore")
                {
                    for (int j = 0; j < ores.Length; j++)
                    {
                        if (hitColliders[i].gameObject == ores[j])
                        {
                            tagged_ores[j] = hitColliders[i].gameObject;
                            StartCoroutine(Wiggle(tagged_ores[j].transform));
                        }
                    }
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
    
    /// <summary>
    /// Shakes the target four times by up to 0.01 on each axis, then eases it back toward its
    /// start. Each inner loop runs four frames with fractions 0, 0.25, 0.5 and 0.75 of the
    /// remaining gap. That leaves 0.75 × 0.5 × 0.25, about 9%, of the last offset.
    /// </summary>
    public override IEnumerator Wiggle(Transform target)
    {
        Vector3 start = target.position;
        for (int i = 0; i < 4; i++)
        {
            Vector3 newPos = new Vector3(target.position.x + UnityEngine.Random.Range(-0.01f, 0.01f), target.position.y + UnityEngine.Random.Range(-0.01f, 0.01f), target.position.z + UnityEngine.Random.Range(-0.01f, 0.01f));
            for (float t = 0; t < 0.02f; t += 0.005f)
            {
                target.position = Vector3.Lerp(target.position, newPos, t / 0.02f);
                yield return null;
            }
        }
        for (float t = 0; t < 0.02f; t += 0.005f)
        {
            target.position = Vector3.Lerp(target.position, start, t / 0.02f);
            yield return null;
        }
    }
    
    /// <summary>
    /// Shared end point for the countdown, bomb chains and ore contact. It spawns the visuals,
    /// releases tagged ores, plays the fitting explosion sound, hands the trail off and deregisters
    /// from the manager.
    /// </summary>
    public override void SelfDestruct()
    {
        //play sounds in place
        //explode
        Instantiate(Warbles, transform.position, Quaternion.identity);
        Instantiate(explosion_fx, transform.position, Quaternion.identity);
        // Null when the warble never began, for example when a collision chains the bomb early.
        if (tagged_ores != null)
        {
            for (int i = 0; i < tagged_ores.Length; i++)
            {
                if ((tagged_ores[i] != null))
                {
                    // Ores are released to fall but kept in the XY plane, and they can only spin
                    // around Z.
                    tagged_ores[i].rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                    tagged_ores[i].rigidbody.isKinematic = false;
                    tagged_ores[i].rigidbody.useGravity = true;
                }
            }
        }
        Transform clone;
        // A bomb flagged as in a pipe uses a random pipe sound; otherwise it uses sound_fx, which
        // reflects any water or lava swap.
        if (in_pipe)
        {
            clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
            clone.audio.clip = pipe_explode_sounds[UnityEngine.Random.Range(0, pipe_explode_sounds.Length)];
            clone.audio.volume = expl_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1F);
            clone.audio.Play();
            ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
        }
        else
        {
            clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
            clone.audio.clip = sound_fx;
            clone.audio.volume = expl_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1F);
            clone.audio.Play();
            ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
        }
        ((TrailRenderer) transform.FindChild("trail").GetComponent(typeof(TrailRenderer))).autodestruct = true;
        // Detached so the trail can fade on its own, now that autodestruct is on.
        transform.FindChild("trail").parent = null;
        manager.DeregisterBomb(gameObject);
    }
    
    public override void KillFuse()
    {
        // Any exception from a missing fuse child is swallowed on purpose, while fuse_lit is always
        // cleared. The fuse coroutines, and a warble already begun, are stopped first.
        try
        {
            StopCoroutine("Countdown");
            StopCoroutine("Timer");
            StopCoroutine("TagOres");
            StopCoroutine("Glow_Grow");
            transform.FindChild("field").gameObject.SetActive(false);
            transform.FindChild("whitefuse_glow").gameObject.SetActive(false);
            transform.FindChild("whitefuse").gameObject.SetActive(false);
            transform.FindChild("redfuse_glow").gameObject.SetActive(false);
            transform.FindChild("redfuse").gameObject.SetActive(false);
        }
        catch (Exception)
        {
        }
        fuse_lit = false;
    }
    
    /// <summary>
    /// On hitting another bomb, PriorityCheck on the other's priority decides which branch applies.
    /// In one branch this bomb, if lit, halts the other and pushes it away with force 221 over
    /// radius 3, then detonates. In the other, this bomb leaves any magnet and lights its own fuse.
    /// Every collision, not just bomb ones, then plays an impact sound by strength.
    /// </summary>
    public override void OnCollisionEnter(Collision collision)
    {
        if ((collision.gameObject.tag == "Bomb"))
        {
            if (PriorityCheck(((Bomb_Default) collision.gameObject.GetComponent(typeof(Bomb_Default))).priority))
            {
                if (fuse_lit)//chain a nearby lit bomb
                {
                    collision.rigidbody.velocity = Vector3.zero;
                    collision.rigidbody.AddExplosionForce(221, transform.position, 3);
                    SelfDestruct();
                }
            }
            else
            {
                if (on_magnet)
                {
                    // The cooldown runs on the magnet's parent object before this bomb detaches,
                    // so the magnet has its own pause after letting go.
                    StartCoroutine((((Magnet) transform.parent.gameObject.GetComponent(typeof(Magnet))).BlastCooldown()));
                    transform.parent = null;
                }
                LightFuse();
            }
        }
        // Only the part of the relative velocity along the first contact normal counts, so
        // glancing hits score lower than head-on ones.
        float impact = Vector3.Project(collision.relativeVelocity, collision.contacts[0].normal).magnitude;
        Transform clone;
        // Three threshold tests select the sound. With thresholds 2, 5 and 9, an impact of 6
        // passes the first two and fails the third, so a medium sound plays; below the first,
        // nothing plays.
        if (!(impact < impact_tresholds[0]))
        {
            if (!(impact < impact_tresholds[1]))
            {
                if (!(impact < impact_tresholds[2]))
                {
                    clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
                    clone.audio.clip = Heavy_Impact_sounds[UnityEngine.Random.Range(0, Heavy_Impact_sounds.Length)];
                    clone.audio.volume = impact_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1F);
                    clone.audio.Play();
                    ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
                }
                else
                {
                    clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
                    clone.audio.clip = Med_Impact_sounds[UnityEngine.Random.Range(0, Med_Impact_sounds.Length)];
                    clone.audio.volume = impact_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1F);
                    clone.audio.Play();
                    ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
                }
            }
            else
            {
                clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
                clone.audio.clip = Light_Impact_sounds[UnityEngine.Random.Range(0, Light_Impact_sounds.Length)];
                clone.audio.volume = impact_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1F);
                clone.audio.Play();
                ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
            }
        }
    }
    
    public override void OnTriggerEnter(Collider collision)
    {
        // Touching ore sets off a lit bomb at once, skipping any remaining countdown or warble.
        if ((collision.tag == "Ore"))
        {
            if (fuse_lit) SelfDestruct();
        }
        else if (collision.transform.name == "WaterMask")
        {
            // Water slows the bomb strongly; lava below uses 16 for thicker drag.
            gameObject.rigidbody.drag = 4;
            gameObject.rigidbody.angularDrag = 4;
            // Checked before KillFuse at the end clears fuse_lit, so bubbles appear only for a
            // bomb that was lit on entry.
            if (fuse_lit) transform.FindChild("bubbles").gameObject.SetActive(true);
            Instantiate(Splash, transform.position, Quaternion.identity);
            // Both the effect and the sound switch to their underwater forms, so a later
            // SelfDestruct looks and sounds submerged.
            explosion_fx = submerged_bomb;
            //change variables to the ones for water
            sound_fx = submerged_explode_sounds[UnityEngine.Random.Range(0, submerged_explode_sounds.Length)];
            Transform clone;
            // Splash size uses the bomb's own speed rather than a contact normal, with the same
            // three-threshold tiers as impacts.
            if (!(rigidbody.velocity.magnitude < impact_tresholds[0]))
            {
                if (!(rigidbody.velocity.magnitude < impact_tresholds[1]))
                {
                    if (!(rigidbody.velocity.magnitude < impact_tresholds[2]))
                    {
                        clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
                        clone.audio.clip = heavy_splash_sounds[UnityEngine.Random.Range(0, heavy_splash_sounds.Length)];
                        clone.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1F);
                        clone.audio.Play();
                        ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
                    }
                    else
                    {
                        clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
                        clone.audio.clip = med_splash_sounds[UnityEngine.Random.Range(0, med_splash_sounds.Length)];
                        clone.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1F);
                        clone.audio.Play();
                        ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
                    }
                }
                else
                {
                    clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
                    clone.audio.clip = light_splash_sounds[UnityEngine.Random.Range(0, light_splash_sounds.Length)];
                    clone.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1F);
                    clone.audio.Play();
                    ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
                }
            }
            // Water always puts the fuse out, after the splash sound is chosen.
            KillFuse();
        }
        else if (collision.transform.name == "LavaMask")
        {   //get some heatup/sizzle
            temp_emissive.gameObject.SetActive(true);
            // Started by name; the coroutine itself comes from the base class.
            StartCoroutine("HeatUp");
            gameObject.rigidbody.drag = 16;
            gameObject.rigidbody.angularDrag = 16;
            Transform splash;
            splash = (Transform) Instantiate(Lava_Splash, transform.position, Quaternion.identity);
            // Points the lava splash against the direction of travel.
            splash.rotation = Quaternion.LookRotation(-1 * rigidbody.velocity);
            //change variables to the ones for lava
            sound_fx = lava_explode_sounds[UnityEngine.Random.Range(0, lava_explode_sounds.Length)];
            // Only a bomb without the waterproof flag loses its fuse in lava; otherwise it keeps
            // burning with the lava explosion sound.
            if (!waterproof) KillFuse();
            Transform clone;
            if (!(rigidbody.velocity.magnitude < impact_tresholds[0]))
            {
                if (!(rigidbody.velocity.magnitude < impact_tresholds[1]))
                {
                    if (!(rigidbody.velocity.magnitude < impact_tresholds[2]))
                    {
                        clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
                        clone.audio.clip = heavy_splash_sounds[UnityEngine.Random.Range(0, heavy_splash_sounds.Length)];
                        clone.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1F);
                        clone.audio.Play();
                        ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
                    }
                    else
                    {
                        clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
                        clone.audio.clip = med_splash_sounds[UnityEngine.Random.Range(0, med_splash_sounds.Length)];
                        clone.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1F);
                        clone.audio.Play();
                        ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
                    }
                }
                else
                {
                    clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
                    clone.audio.clip = light_splash_sounds[UnityEngine.Random.Range(0, light_splash_sounds.Length)];
                    clone.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1F);
                    clone.audio.Play();
                    ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
                }
            }
        }
        else if (collision.transform.name == "Waterfall_mask")
        {
            // A waterfall puts the fuse out and splashes but, unlike WaterMask, changes neither
            // drag nor the explosion effect or sound.
            Instantiate(Splash, transform.position, Quaternion.identity);
            KillFuse();
            Transform clone;
            if (!(rigidbody.velocity.magnitude < impact_tresholds[0]))
            {
                if (!(rigidbody.velocity.magnitude < impact_tresholds[1]))
                {
                    if (!(rigidbody.velocity.magnitude < impact_tresholds[2]))
                    {
                        clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
                        clone.audio.clip = heavy_splash_sounds[UnityEngine.Random.Range(0, heavy_splash_sounds.Length)];
                        clone.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1F);
                        clone.audio.Play();
                        ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
                    }
                    else
                    {
                        clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
                        clone.audio.clip = med_splash_sounds[UnityEngine.Random.Range(0, med_splash_sounds.Length)];
                        clone.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1F);
                        clone.audio.Play();
                        ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
                    }
                }
                else
                {
                    clone = (Transform) Instantiate(local_audio, transform.position, Quaternion.identity);
                    clone.audio.clip = light_splash_sounds[UnityEngine.Random.Range(0, light_splash_sounds.Length)];
                    clone.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1F);
                    clone.audio.Play();
                    ((Time_Destruct) clone.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(clone.audio.clip.length);
                }
            }
        }
    }
}
