/*
 * Destroys its GameObject a given number of seconds after Destruct is called, and each call starts
 * its own timer.
 */
using UnityEngine;
using System.Collections;

public class Time_Destruct : MonoBehaviour
{
    void Start(){}

    public void Destruct(float timer)
    {
        StartCoroutine("SelfDestruct", timer);
    }

    private IEnumerator SelfDestruct(float timer)
    {
        yield return new WaitForSeconds(timer);
        Destroy(gameObject);
    }

    void Update()
    {
        
    }
}
