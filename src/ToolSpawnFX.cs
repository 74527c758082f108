/*
 * Fades the glow material's _TintColor toward black for Glow_Time seconds after spawn.
 */
using UnityEngine;
using System.Collections;

public class ToolSpawnFX : MonoBehaviour
{
    public float time;
    public MeshRenderer Glow;
    public Color tint = Color.black;
    public float Glow_Time;
    IEnumerator Start()
    {
        float startTime = Time.time;
        Color tint = Color.black;
        while(Time.time < startTime + Glow_Time)
        {
            // The fraction rises from 0 to 0.25 and is applied each frame to the already faded
            // colour, so the fade compounds.
            tint = Color.Lerp(Glow.material.GetColor("_TintColor"), Color.black, (Time.time - startTime)/(4*Glow_Time));
            Glow.material.SetColor("_TintColor", tint);
            yield return null;
        }
    }
}
