/*
 * Waits until no objects tagged Ore or Special_Ore remain, then drops the dependents by handing
 * them to physics, and from then on stretches and lowers the object named Lava every frame. The
 * coroutine sets ore_active, and that flag is the only thing that lets Update move the lava.
 */
using UnityEngine;
using System.Collections;

public class The_Cork_EndScript : MonoBehaviour
{
    public float lava_speed_multiplier = 1;
    public GameObject[] dependents;
    private GameObject lava;
    private bool ore_active;
    void Start()
    {
        lava = GameObject.Find("Lava");
        ore_active = false;
        StartCoroutine("WaitForOre");
    }
    IEnumerator WaitForOre()
    {
        while(!ore_active)
        {
            // Each pass waits 0.5 s before and 0.5 s after the check, so the ore is counted about
            // once a second.
            yield return new WaitForSeconds(0.5f);
            GameObject[] ores = GameObject.FindGameObjectsWithTag("Ore");
            GameObject[] specialOres = GameObject.FindGameObjectsWithTag("Special_Ore");
            if(ores.Length + specialOres.Length == 0)
            {
                foreach(GameObject dependent in dependents)
                {
                    dependent.rigidbody.useGravity = true;
                    dependent.rigidbody.isKinematic = false;
                }
                ore_active = true;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
    void Update()
    {
        if(ore_active && lava != null)
        {
            Vector3 scale = lava.transform.localScale;
            scale.y += lava_speed_multiplier * Time.deltaTime/2;
            lava.transform.localScale = scale;
            Vector3 position = lava.transform.position;
            position.y -= lava_speed_multiplier * Time.deltaTime;
            lava.transform.position = position;
        }
    }
}
