/*
 * A physics bomb component that registers itself with the scene manager on Start, shows fuse, blur
 * and glow child objects to suit the quality level, and explodes by spawning an effect and a
 * one-shot audio object before deregistering. Trigger callbacks change its drag, buoyancy push,
 * explosion effect and explosion clip when it enters or leaves objects named WaterMask, LavaMask
 * or Waterfall_mask. Collisions and splashes choose light, medium or heavy sounds by comparing
 * speed with impact_tresholds. When two bombs touch, the one with the larger priority explodes if
 * its fuse is lit. Awake caches the child objects that the fuse methods toggle, and Start fills
 * manager and level_properties, which SelfDestruct and OutOfBoundsCheck need.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Bomb_Default : MonoBehaviour
{
    /// <summary>
    /// Multiplied by the SFX_Volume player preference, which defaults to 1, to give the volume of
    /// collision sounds; for example 0.16 * 0.5 gives 0.08.
    /// </summary>
    public float impact_vol_multiplier = 0.16f;
    /// <summary>
    /// Every clip array is indexed with Random.Range(0, Length), whose integer upper bound is
    /// exclusive, so any element can be picked; an empty array makes the index lookup throw.
    /// </summary>
    public AudioClip[] Light_Impact_sounds;
    public AudioClip[] Med_Impact_sounds;
    public AudioClip[] Heavy_Impact_sounds;

    /// <summary>
    /// Volume factor for splash sounds played when the bomb enters water, lava or a waterfall,
    /// combined with SFX_Volume in the same way as the impact factor.
    /// </summary>
    public float splash_vol_multiplier = 1;
    public AudioClip[] light_splash_sounds;
    public AudioClip[] med_splash_sounds;
    public AudioClip[] heavy_splash_sounds;

    /// <summary>
    /// Used for both the in-pipe and the normal explosion clip in SelfDestruct.
    /// </summary>
    public float expl_vol_multiplier = 1;
    public AudioClip[] pipe_explode_sounds;
    public AudioClip[] explode_sounds;
    public AudioClip[] submerged_explode_sounds;
    public AudioClip[] lava_explode_sounds;
    /// <summary>
    /// Clip SelfDestruct plays when the bomb is not in a pipe. It is rolled at Start and rolled
    /// again on entering water or lava and on leaving either.
    /// </summary>
    protected AudioClip sound_fx;

    /// <summary>
    /// Holds three ascending speed limits read at indices 0, 1 and 2, so the array needs at least
    /// three entries. Below [0] no sound plays, from [0] up to [1] is light, from [1] up to [2] is
    /// medium, and [2] or more is heavy; with {2,5,9}, a speed of 6 picks a medium clip.
    /// </summary>
    public float[] impact_tresholds;

    /// <summary>
    /// While this is false, touching ore or a lower-priority bomb does not trigger an explosion,
    /// and ActivateRedFuse does nothing.
    /// </summary>
    public bool fuse_lit = true;

    /// <summary>
    /// Scales the force OnTriggerStay adds along Vector3.down while the bomb is inside water or
    /// lava, so a negative value lifts the bomb.
    /// </summary>
    public float bouyancy;
    /// <summary>
    /// Set to Time.time in Start, so a bomb that spawns later holds a larger value and wins
    /// PriorityCheck against older bombs.
    /// </summary>
    public float priority;
    public Game_Manager manager;
    public Level_Properties level_properties;
    public Transform Ore_Frag;
    public Transform Splash;
    public Transform Lava_Splash;
    public Transform explosion_bomb;
    public Transform submerged_bomb;
    public Transform local_audio;
    /// <summary>
    /// Effect prefab that SelfDestruct spawns. Start and OnTriggerExit set it to explosion_bomb,
    /// and entering water sets it to submerged_bomb.
    /// </summary>
    protected Transform explosion_fx;

    public float Fuse_Time;
    public bool waterproof;
    /// <summary>
    /// When true, ore hit by this bomb has its point_value raised by 10 percent, rounded, before
    /// the ore is destroyed.
    /// </summary>
    public bool extraction;
    /// <summary>
    /// Appended to the PlayerPrefs key that applyUpgrades reads; for example, type 2 reads
    /// upgradesForBombType2.
    /// </summary>
    public int type;
    /// <summary>
    /// Child heat_emmisive, hidden in Start and shown on entering lava; HeatUp and UnHeatUp tint
    /// its material.
    /// </summary>
    protected Transform temp_emissive;
    public Transform Lava_Frag;
    /// <summary>
    /// Chooses the pipe explosion clip in SelfDestruct; Start resets it to false.
    /// </summary>
    public bool in_pipe;
    /// <summary>
    /// When true and this bomb loses a bomb-to-bomb priority check, OnCollisionEnter expects the
    /// parent to carry a Magnet and detaches from it.
    /// </summary>
    public bool on_magnet;

    // section needed for the stip of blur/fuse bomb assets
    protected GameObject w_blur;   // disabled on low quality
    protected GameObject w_glow;
    protected GameObject r_blur; // disabled on low quality
    protected GameObject r_glow;
    protected GameObject trail;
    /// <summary>
    /// w_fuse and r_fuse are found in Awake at every quality level, while the blur and trail
    /// references stay null below level 2.
    /// </summary>
    protected GameObject w_fuse;
    protected GameObject r_fuse;
    
    /// <summary>
    /// Runs after Awake. Stores the spawn time as priority and copies it to the Priority component,
    /// finds the manager by the Manager tag and Level_Properties on the MainCamera-tagged object,
    /// registers the bomb, and starts the bounds loop. The trail is told not to autodestruct while
    /// it is attached; SelfDestruct and OutOfBoundsCheck turn that back on when they detach it.
    /// </summary>
    public virtual void Start()
    {
        priority = Time.time;
        ((Priority)gameObject.GetComponent(typeof(Priority))).priority = priority;
        manager = GameObject.FindWithTag("Manager").GetComponent(typeof(Game_Manager)) as Game_Manager;
        level_properties = GameObject.FindWithTag("MainCamera").GetComponent(typeof(Level_Properties)) as Level_Properties;
        // Needs manager from the line above. SelfDestruct and OutOfBoundsCheck later call
        // DeregisterBomb with the same object.
        manager.RegisterBomb(this.gameObject);
        // The coroutine runs only up to its first one-second wait here, so the first bounds test
        // happens one second after spawn.
        StartCoroutine(OutOfBoundsCheck());
        in_pipe = false;
        explosion_fx = explosion_bomb;
        fuse_lit = true;
        ((TrailRenderer)transform.FindChild("trail").GetComponent(typeof(TrailRenderer))).autodestruct = false;
        temp_emissive = transform.Find("heat_emmisive");
        temp_emissive.gameObject.SetActive(false);
        // The default clip for a dry explosion; entering water or lava replaces it.
        sound_fx = explode_sounds[UnityEngine.Random.Range(0 , explode_sounds.Length)];
    }

    /// <summary>
    /// Started by name from OnTriggerEnter on lava. Each frame it moves the tint by a fraction
    /// t/100 of the remaining gap toward orange, so the step grows from 0 to 2.5 percent; at t = 1
    /// a frame closes 1 percent of the gap. After about 2.5 seconds it calls SelfDestruct, unless
    /// OnTriggerExit stopped it first.
    /// </summary>
    public virtual IEnumerator HeatUp()
    {
        MeshRenderer renderer = (MeshRenderer)temp_emissive.gameObject.GetComponent(typeof(MeshRenderer));
        Color tint = renderer.material.GetColor("_TintColor");
        float t = 0;
        Color newColor = new Color(0.8f, 0.3f, 0, 0.8f);
        // t adds scaled frame time, so while timeScale is 0 the countdown holds.
        while(t < 2.5)
        {
            tint = Color.Lerp(tint, newColor, t/100);
            renderer.material.SetColor("_TintColor", tint);
            t += Time.deltaTime;
            yield return null;
        }
        // Explodes whatever fuse_lit holds, so a bomb whose fuse the lava put out still goes off
        // once it has heated.
        SelfDestruct();
    }

    /// <summary>
    /// Started by OnTriggerExit when the bomb leaves lava, after HeatUp is stopped. It eases toward
    /// a fully transparent red with the same t/100 step for 2.5 seconds, fading the glow, and ends
    /// without exploding.
    /// </summary>
    public virtual IEnumerator UnHeatUp()
    {
        MeshRenderer renderer = (MeshRenderer)temp_emissive.gameObject.GetComponent(typeof(MeshRenderer));
        Color tint = renderer.material.GetColor("_TintColor");
        float t = 0;
        Color newColor = new Color(1, 0, 0, 0);
        while(t < 2.5)
        {
            tint = Color.Lerp(tint, newColor, t/100);
            renderer.material.SetColor("_TintColor", tint);
            t += Time.deltaTime;
            yield return null;
        }
        
    }

    /// <summary>
    /// Below quality level 2 it keeps only the fake glow objects, leaves the blur and trail
    /// references null, turns those children off and shows the white fake glow. At level 2 or above
    /// it caches the real blur, glow and trail children and hides the trail when the trails
    /// preference is 0. Fuse meshes are cached at every level, and upgrades saved for this type are
    /// applied last.
    /// </summary>
    public virtual void Awake()
    {
        if (QualitySettings.GetQualityLevel() < 2)
        {
            w_blur = null;
            w_glow = transform.FindChild("whitefuse_glowfake").gameObject;
            r_blur = null;
            r_glow = transform.FindChild("redfuseglow_glowfake").gameObject;
            trail = null;

            transform.FindChild("trail").gameObject.SetActive(false);
            transform.FindChild("motionblur_white").gameObject.SetActive(false);
            transform.FindChild("whitefuse_glow").gameObject.SetActive(false);
            transform.FindChild("motionblur_red").gameObject.SetActive(false);
            transform.FindChild("redfuse_glow").gameObject.SetActive(false);

            // Only the white fake glow is turned on; the red one keeps its current state until
            // ActivateRedFuse.
            w_glow.SetActive(true);
        }
        else
        {
            w_blur = transform.FindChild("motionblur_white").gameObject;
            w_glow = transform.FindChild("whitefuse_glow").gameObject;
            r_blur = transform.FindChild("motionblur_red").gameObject;
            r_glow = transform.FindChild("redfuse_glow").gameObject;
            trail = transform.FindChild("trail").gameObject;
            // A missing key reads as 1, so trails stay on unless the preference is stored as 0.
            if (PlayerPrefs.GetInt("trails", 1) == 0)
            {
                trail.SetActive(false);
            }
        }

        w_fuse = transform.FindChild("whitefuse").gameObject;
        r_fuse = transform.FindChild("redfuse").gameObject;

        // Passes the comma-separated upgrade names saved for this type value.
        applyUpgrades(PlayerPrefs.GetString("upgradesForBombType" + type));
    }

    /// <summary>
    /// Wakes the rigidbody whenever it falls asleep, so the bomb keeps being simulated even while
    /// it rests.
    /// </summary>
    public virtual void Update()
    {
        if (GetComponent<Rigidbody>().IsSleeping())
            GetComponent<Rigidbody>().WakeUp();
    }

    /// <summary>
    /// Splits the string on commas and turns on each child of upgrades whose name exactly equals
    /// one of the pieces. Names that match no child are ignored, and a repeated name only turns on
    /// the same child again; children not named keep their state. For example, "a,b" turns on the
    /// children named a and b. Pieces are not trimmed, so " b" matches no child.
    /// </summary>
    public virtual void applyUpgrades(string upgradeString)
    {
        // ","[0] is the char ',' taken from a one-character string.
        string[] upgradesInString = upgradeString.Split(","[0]);
        // Copies the children into an array so the inner loop can compare them by index. A child
        // named upgrades must exist.
        GameObject[] upgradesOnBomb = new GameObject[transform.FindChild("upgrades").childCount];
        for (int i = 0; i < transform.FindChild("upgrades").childCount; i++)
            upgradesOnBomb[i] = transform.FindChild("upgrades").GetChild(i).gameObject;

        for (int i = 0; i < upgradesInString.Length; i++)
        {
            for (int j = 0; j < transform.FindChild("upgrades").childCount; j++)
            {
                if (upgradesInString[i] == upgradesOnBomb[j].name)
                    upgradesOnBomb[j].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Swaps the white fuse visuals for red ones, but only while the fuse is lit. The references
    /// come from Awake at the quality level of that time. If the level has since risen, the
    /// high-quality branch reaches a null blur object and throws. The catch prints a warning, and
    /// the white glow is already off while the remaining objects stay unchanged.
    /// </summary>
    public virtual void ActivateRedFuse()
    {
        try
        {
            if (fuse_lit)
            {
                if (QualitySettings.GetQualityLevel() < 2)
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
        }
        catch (Exception)
        {
            print("Warning: Quality Settings changed between bombs spawns, unexpected behavior possible");
        }
    }

    /// <summary>
    /// Hides every fuse, glow and blur object for the current quality level and clears fuse_lit, so
    /// ore and bomb contacts stop triggering SelfDestruct. It has no exception handling, so it
    /// needs the quality level to match the one Awake saw.
    /// </summary>
    public virtual void KillFuse()
    {
        if (QualitySettings.GetQualityLevel() < 2)
        {
            w_glow.SetActive(false);
            w_fuse.SetActive(false);

            r_glow.SetActive(false);
            r_fuse.SetActive(false);
        }
        else
        {
            w_glow.SetActive(false);
            w_blur.SetActive(false);
            w_fuse.SetActive(false);
            
            r_glow.SetActive(false);
            r_blur.SetActive(false);
            r_fuse.SetActive(false);
        }
        
        fuse_lit = false;
    }

    // Fuse members the bomb types override; the plain bomb lights at Start and has one charge.
    public virtual void LightFuse()
    {
        fuse_lit = true;
    }

    /// <summary>
    /// Explodes at once, whatever the fuse state.
    /// </summary>
    public virtual void DetonateStick()
    {
        SelfDestruct();
    }

    public virtual void ActivateWhiteFuse()
    {
    }

    /// <summary>
    /// These coroutines end on their first step, so starting one on a plain bomb has no effect.
    /// </summary>
    public virtual IEnumerator WhiteFuseTimer()
    {
        yield break;
    }

    public virtual IEnumerator Bombs(float old_drag)
    {
        yield break;
    }

    public virtual IEnumerator FuseOMeter()
    {
        yield break;
    }

    public virtual IEnumerator TagOres()
    {
        yield break;
    }

    public virtual IEnumerator Wiggle(Transform target)
    {
        yield break;
    }

    /// <summary>
    /// Once per second, compares the position with the level's maxY, minX and maxX; no lower y
    /// bound is tested. Passing any of these bounds detaches the trail so it can remove itself and
    /// deregisters the bomb, with no explosion effect or sound. The loop has no exit of its own, so
    /// it runs until the object or component goes away.
    /// </summary>
    public virtual IEnumerator OutOfBoundsCheck()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            if (gameObject.transform.position.y > level_properties.maxY)
            {
                ((TrailRenderer)transform.FindChild("trail").GetComponent(typeof(TrailRenderer))).autodestruct = true;
                // Unparenting lets the trail outlive the bomb; with autodestruct set, the trail
                // removes itself once it has stopped moving.
                transform.FindChild("trail").parent = null;
                manager.DeregisterBomb(this.gameObject);
            }
            else if (gameObject.transform.position.x < level_properties.minX)
            {
                ((TrailRenderer)transform.FindChild("trail").GetComponent(typeof(TrailRenderer))).autodestruct = true;
                transform.FindChild("trail").parent = null;
                manager.DeregisterBomb(this.gameObject);
            }
            else if (gameObject.transform.position.x > level_properties.maxX)
            {
                ((TrailRenderer)transform.FindChild("trail").GetComponent(typeof(TrailRenderer))).autodestruct = true;
                transform.FindChild("trail").parent = null;
                manager.DeregisterBomb(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Spawns a local_audio instance at the bomb and plays a random pipe clip if in_pipe, otherwise
    /// sound_fx, at expl_vol_multiplier times SFX_Volume. Time_Destruct removes the instance after
    /// the clip's length, so the sound outlives the bomb. It then spawns the current explosion_fx,
    /// detaches the trail and passes the bomb to DeregisterBomb. It does not check fuse_lit itself;
    /// HeatUp and DetonateStick call it without checking either.
    /// </summary>
    public virtual void SelfDestruct()
    {
        Transform audio_out;
        if (in_pipe)
        {
            audio_out = (Transform)Instantiate(local_audio, transform.position, Quaternion.identity);
            audio_out.audio.clip = pipe_explode_sounds[UnityEngine.Random.Range(0, pipe_explode_sounds.Length)];
            audio_out.audio.volume = expl_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1f);
            audio_out.audio.Play();
            ((Time_Destruct)audio_out.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(audio_out.audio.clip.length);
        }
        else
        {
            audio_out = (Transform)Instantiate(local_audio, transform.position, Quaternion.identity);
            audio_out.audio.clip = sound_fx;
            audio_out.audio.volume = expl_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1f);
            audio_out.audio.Play();
            ((Time_Destruct)audio_out.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(audio_out.audio.clip.length);
        }
        Instantiate(explosion_fx, transform.position, Quaternion.identity);
        ((TrailRenderer)transform.FindChild("trail").GetComponent(typeof(TrailRenderer))).autodestruct = true;
        transform.FindChild("trail").parent = null;
        manager.DeregisterBomb(this.gameObject);
    }

    /// <summary>
    /// Returns true only when this priority is strictly greater than the other. Equal values give
    /// false for both bombs, so neither explodes through this test. For 3.2 against 1.5, the first
    /// bomb gets true and the second false.
    /// </summary>
    public virtual bool PriorityCheck(float other_priority)
    {
        if (priority <= other_priority)
            return false;
        else
            return true;
    }

    /// <summary>
    /// Decides by the other collider. Ore tags cause an explosion while the fuse is lit. WaterMask,
    /// LavaMask and Waterfall_mask are matched by object name; each spawns a splash, puts out the
    /// fuse unless the bomb is waterproof, and plays a splash sound graded by speed with the same
    /// impact_tresholds as collisions.
    /// </summary>
    public virtual void OnTriggerEnter(Collider collision)
    {

        if (collision.tag == "Ore" || collision.tag == "Special_Ore")
        {
            if (fuse_lit)
            {
                SelfDestruct();
                // Runs after the bomb's own SelfDestruct; for example, a value of 40 becomes
                // Mathf.Round(44.0) = 44.
                if (extraction)
                    ((Ore)collision.gameObject.GetComponent(typeof(Ore))).point_value = (int)Mathf.Round(1.1f * ((Ore)collision.gameObject.GetComponent(typeof(Ore))).point_value);
                ((Ore)collision.gameObject.GetComponent(typeof(Ore))).SelfDestruct();
            }
        }
        else if (collision.transform.name == "WaterMask")
        {
            // High drag while submerged; OnTriggerExit sets it back to 0.08.
            gameObject.rigidbody.drag = 4;
            gameObject.rigidbody.angularDrag = 4;

            Transform spl = (Transform)Instantiate(Splash, transform.position, Quaternion.identity);
            // Turns the splash along the direction the bomb was moving when it entered.
            spl.rotation = Quaternion.LookRotation(rigidbody.velocity);
            // Only water switches the effect to submerged_bomb, while water and lava both switch
            // the clip.
            explosion_fx = submerged_bomb;
            sound_fx = submerged_explode_sounds[UnityEngine.Random.Range(0, submerged_explode_sounds.Length)];
            if (!waterproof)
            {
                KillFuse();
            }

            // Reached with fuse_lit still true only by a waterproof bomb whose fuse was lit, so
            // only such a bomb shows bubbles.
            if (fuse_lit)
            {
                transform.FindChild("bubbles").gameObject.SetActive(true);
            }

            // A speed below impact_tresholds[0] plays no splash sound; with {2,5,9}, a speed of 1
            // stays silent.
            if (rigidbody.velocity.magnitude >= impact_tresholds[0])
            {
                if (rigidbody.velocity.magnitude >= impact_tresholds[1])
                {
                    if (rigidbody.velocity.magnitude >= impact_tresholds[2])
                    {
                        Transform splash_audio = (Transform)Instantiate(local_audio, transform.position, Quaternion.identity);

                        splash_audio.audio.clip = heavy_splash_sounds[UnityEngine.Random.Range(0, heavy_splash_sounds.Length)];
                        splash_audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1);
                        // Random pitch between 0.9 and 1.2, so repeated splashes do not sound the
                        // same.
                        splash_audio.audio.pitch = UnityEngine.Random.Range(0.9f, 1.2f);
                        splash_audio.audio.Play();
                        ((Time_Destruct)splash_audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(splash_audio.audio.clip.length);
                    }
                    else
                    {
                        Transform splash_audio = (Transform)Instantiate(local_audio, transform.position, Quaternion.identity);

                        splash_audio.audio.clip = med_splash_sounds[UnityEngine.Random.Range(0, med_splash_sounds.Length)];
                        splash_audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1);
                        splash_audio.audio.pitch = UnityEngine.Random.Range(0.9f, 1.2f);
                        splash_audio.audio.Play();
                        ((Time_Destruct)splash_audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(splash_audio.audio.clip.length);
                    }
                }
                else
                {
                    Transform splash_audio = (Transform)Instantiate(local_audio, transform.position, Quaternion.identity);

                    splash_audio.audio.clip = light_splash_sounds[UnityEngine.Random.Range(0, light_splash_sounds.Length)];
                    splash_audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1);
                    splash_audio.audio.pitch = UnityEngine.Random.Range(0.9f, 1.2f);
                    splash_audio.audio.Play();
                    ((Time_Destruct)splash_audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(splash_audio.audio.clip.length);
                }
            }
        }
        else if (collision.transform.name == "LavaMask")
        {
            temp_emissive.gameObject.SetActive(true);
            // The string form stops a coroutine started by name, which matches the
            // StartCoroutine("UnHeatUp") call, so any cooling fade ends before heating starts.
            StopCoroutine("UnHeatUp");
            StartCoroutine("HeatUp");
            gameObject.rigidbody.drag = 16;
            gameObject.rigidbody.angularDrag = 16;

            Transform spl = (Transform)Instantiate(Lava_Splash, transform.position, Quaternion.identity);
            // The lava splash faces against the velocity, the opposite of the water splash.
            spl.rotation = Quaternion.LookRotation(-1 * rigidbody.velocity);
            // Lava leaves explosion_fx unchanged, so a heated bomb explodes with whichever effect
            // was last set.
            sound_fx = lava_explode_sounds[UnityEngine.Random.Range(0, lava_explode_sounds.Length)];
            if (!waterproof)
            {
               KillFuse();
            }

            if (rigidbody.velocity.magnitude >= impact_tresholds[0])
            {
                if (rigidbody.velocity.magnitude >= impact_tresholds[1])
                {
                    if (rigidbody.velocity.magnitude >= impact_tresholds[2])
                    {
                        Transform splash_audio = (Transform)Instantiate(local_audio, transform.position, Quaternion.identity);

                        splash_audio.audio.clip = heavy_splash_sounds[UnityEngine.Random.Range(0, heavy_splash_sounds.Length)];
                        splash_audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1);
                        splash_audio.audio.pitch = UnityEngine.Random.Range(0.9f, 1.2f);
                        splash_audio.audio.Play();
                        ((Time_Destruct)splash_audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(splash_audio.audio.clip.length);
                    }
                    else
                    {
                        Transform splash_audio = (Transform)Instantiate(local_audio, transform.position, Quaternion.identity);

                        splash_audio.audio.clip = med_splash_sounds[UnityEngine.Random.Range(0, med_splash_sounds.Length)];
                        splash_audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1);
                        splash_audio.audio.pitch = UnityEngine.Random.Range(0.9f, 1.2f);
                        splash_audio.audio.Play();
                        ((Time_Destruct)splash_audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(splash_audio.audio.clip.length);
                    }
                }
                else
                {
                    Transform splash_audio = (Transform)Instantiate(local_audio, transform.position, Quaternion.identity);

                    splash_audio.audio.clip = light_splash_sounds[UnityEngine.Random.Range(0, light_splash_sounds.Length)];
                    splash_audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1);
                    splash_audio.audio.pitch = UnityEngine.Random.Range(0.9f, 1.2f);
                    splash_audio.audio.Play();
                    ((Time_Destruct)splash_audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(splash_audio.audio.clip.length);
                }
            }
        }
        else if (collision.transform.name == "Waterfall_mask")
        {
            // A waterfall changes neither drag, effect nor clip; it only splashes, may put out the
            // fuse and plays a sound.
            Transform spl = (Transform)Instantiate(Splash, transform.position, Quaternion.identity);
            // Faces against the velocity, with world forward as the up hint.
            spl.rotation = Quaternion.LookRotation(rigidbody.velocity * -1, (Vector3.forward));
            if (!waterproof)
            {
                KillFuse();
            }

            if (rigidbody.velocity.magnitude >= impact_tresholds[0])
            {
                if (rigidbody.velocity.magnitude >= impact_tresholds[1])
                {
                    if (rigidbody.velocity.magnitude >= impact_tresholds[2])
                    {
                        Transform splash_audio = (Transform)Instantiate(local_audio, transform.position, Quaternion.identity);

                        splash_audio.audio.clip = heavy_splash_sounds[UnityEngine.Random.Range(0, heavy_splash_sounds.Length)];
                        splash_audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1);
                        splash_audio.audio.pitch = UnityEngine.Random.Range(0.9f, 1.2f);
                        splash_audio.audio.Play();
                        ((Time_Destruct)splash_audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(splash_audio.audio.clip.length);
                    }
                    else
                    {
                        Transform splash_audio = (Transform)Instantiate(local_audio, transform.position, Quaternion.identity);

                        splash_audio.audio.clip = med_splash_sounds[UnityEngine.Random.Range(0, med_splash_sounds.Length)];
                        splash_audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1);
                        splash_audio.audio.pitch = UnityEngine.Random.Range(0.9f, 1.2f);
                        splash_audio.audio.Play();
                        ((Time_Destruct)splash_audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(splash_audio.audio.clip.length);
                    }
                }
                else
                {
                    Transform splash_audio = (Transform)Instantiate(local_audio, transform.position, Quaternion.identity);

                    splash_audio.audio.clip = light_splash_sounds[UnityEngine.Random.Range(0, light_splash_sounds.Length)];
                    splash_audio.audio.volume = splash_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1);
                    splash_audio.audio.pitch = UnityEngine.Random.Range(0.9f, 1.2f);
                    splash_audio.audio.Play();
                    ((Time_Destruct)splash_audio.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(splash_audio.audio.clip.length);
                }
            }
        }
    }

    /// <summary>
    /// While timeScale is above 0, it takes dif as the bomb's top minus the mask's bottom, using
    /// half of each lossyScale.y as the extent, clamped to [0,1]. For a bomb at y 0.2 with scale 1,
    /// the top is 0.7; for a mask at y 5 with scale 10, the bottom is 0, so dif = 0.7. A gap of 3
    /// would clamp to 1. It then adds bouyancy times dif along Vector3.down and the current from
    /// the Water_Properties component on the mask's parent.
    /// </summary>
    public virtual void OnTriggerStay(Collider collision)
    {
        if (collision.transform.name == "WaterMask")
        {
            if (Time.timeScale > 0)
            {
                float dif = gameObject.transform.position.y + gameObject.transform.lossyScale.y / 2 - (collision.transform.position.y - collision.transform.lossyScale.y / 2);
                if (dif > 0)
                {
                    if (dif > 1)
                        dif = 1;
                }
                else
                    dif = 0;

                gameObject.rigidbody.AddForce(Vector3.down * bouyancy * dif);
                gameObject.rigidbody.AddForce(((Water_Properties)collision.transform.parent.GetComponent(typeof(Water_Properties))).getCurrent());
            }
        }

        // Lava uses the same formula and also reads its current from a Water_Properties component
        // on the mask's parent.
        if (collision.transform.name == "LavaMask")
        {
            if (Time.timeScale > 0)
            {
                float dif = gameObject.transform.position.y + gameObject.transform.lossyScale.y / 2 - (collision.transform.position.y - collision.transform.lossyScale.y / 2);
                if (dif > 0)
                {
                    if (dif > 1)
                        dif = 1;
                }
                else
                    dif = 0;

                gameObject.rigidbody.AddForce(Vector3.down * bouyancy * dif);
                gameObject.rigidbody.AddForce(((Water_Properties)collision.transform.parent.GetComponent(typeof(Water_Properties))).getCurrent());
            }
        }
    }

    /// <summary>
    /// Leaving water or lava restores low drag, hides the bubbles, resets the dry effect and rolls
    /// a new dry clip. Leaving lava also stops HeatUp and starts UnHeatUp. Leaving Waterfall_mask
    /// changes nothing, just as entering it left these values alone.
    /// </summary>
    public virtual void OnTriggerExit(Collider collision)
    {
        if (collision.transform.name == "WaterMask" || collision.transform.name == "LavaMask")
        {
            gameObject.rigidbody.drag = 0.08f;
            gameObject.rigidbody.angularDrag = 0.08f;

            transform.FindChild("bubbles").gameObject.SetActive(false);
            explosion_fx = explosion_bomb;
            sound_fx = explode_sounds[UnityEngine.Random.Range(0, explode_sounds.Length)];

            if (collision.transform.name == "LavaMask")
            {
                StopCoroutine("HeatUp");
                StartCoroutine("UnHeatUp");
            }
        }
    }

    /// <summary>
    /// In a contact between two bombs, the higher-priority bomb, if lit, zeroes the other's
    /// velocity, applies explosion force 221 with radius 3 from its own position, and explodes. The
    /// lower-priority bomb, if it sits on a magnet, starts the parent Magnet's BlastCooldown and
    /// detaches. Every collision, bomb contacts included, then plays an impact sound graded by
    /// speed.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Bomb")
        {
            if (PriorityCheck(((Bomb_Default)collision.gameObject.GetComponent(typeof(Bomb_Default))).priority))
            {
                if (fuse_lit)
                {
                    collision.rigidbody.velocity = Vector3.zero;
                    collision.rigidbody.AddExplosionForce(221, transform.position, 3);
                    SelfDestruct();
                }
            }
            else if (on_magnet)
            {
                StartCoroutine(((Magnet)transform.parent.gameObject.GetComponent(typeof(Magnet))).BlastCooldown());
                transform.parent = null;
            }
        }

        // Counts only the part of the relative velocity along the first contact normal, so a
        // glancing slide makes little sound; (4,3,0) against the normal (0,1,0) gives 3.
        float relativeSpeed = Vector3.Project(collision.relativeVelocity, collision.contacts[0].normal).magnitude;

        if (relativeSpeed >= impact_tresholds[0])
        {
            if (relativeSpeed >= impact_tresholds[1])
            {
                if (relativeSpeed >= impact_tresholds[2])
                {
                    Transform audio_out = (Transform)Instantiate(local_audio, transform.position, Quaternion.identity);

                    audio_out.audio.clip = Heavy_Impact_sounds[UnityEngine.Random.Range(0, Heavy_Impact_sounds.Length)];
                    audio_out.audio.volume = impact_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1);
                    // Heavy impacts use a narrower pitch range, 0.95 to 1.1, than the 0.9 to 1.2
                    // used for medium and light impacts.
                    audio_out.audio.pitch = UnityEngine.Random.Range(0.95f, 1.1f);
                    audio_out.audio.Play();
                    ((Time_Destruct)audio_out.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(audio_out.audio.clip.length);
                }
                else
                {
                    Transform audio_out = (Transform)Instantiate(local_audio, transform.position, Quaternion.identity);

                    audio_out.audio.clip = Med_Impact_sounds[UnityEngine.Random.Range(0, Med_Impact_sounds.Length)];
                    audio_out.audio.volume = impact_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1);
                    audio_out.audio.pitch = UnityEngine.Random.Range(0.9f, 1.2f);
                    audio_out.audio.Play();
                    ((Time_Destruct)audio_out.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(audio_out.audio.clip.length);
                }
            }
            else
            {
                Transform audio_out = (Transform)Instantiate(local_audio, transform.position, Quaternion.identity);

                audio_out.audio.clip = Light_Impact_sounds[UnityEngine.Random.Range(0, Light_Impact_sounds.Length)];
                audio_out.audio.volume = impact_vol_multiplier * PlayerPrefs.GetFloat("SFX_Volume", 1);
                audio_out.audio.pitch = UnityEngine.Random.Range(0.9f, 1.2f);
                audio_out.audio.Play();
                ((Time_Destruct)audio_out.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(audio_out.audio.clip.length);
            }
        }
    }
}
