using UnityEngine;
using System.Collections;

[System.Serializable]
public class timed_rigidbody : MonoBehaviour
{
    // Attach this script as a parent to the top of the Models hierachy
    // Time in seconds before chair falls to the ground
    public float delay_time = 1;
    
    // Asign a Particle prefab in the project view.
    public Transform spawnFX;
    
    public void Start ()
    {
        // Started by name, so StopCoroutine with the same string can cancel it before the object
        // is released.
        StartCoroutine( "RigidbodyTrigger" );
    }
    
    public IEnumerator RigidbodyTrigger ()
    {
        // spawn fx..
        if(spawnFX != null)
        Instantiate(spawnFX, transform.position, Quaternion.identity);

        // The object keeps its current physics settings until delay_time seconds have passed; the
        // effect spawns at once.
        yield return new WaitForSeconds( delay_time );

        // Clearing isKinematic hands the body to the physics engine, and gravity then makes it
        // fall.
        rigidbody.isKinematic = false;
        rigidbody.useGravity = true;
    }
    
    // Update is called once per frame
    public void Update () {
        
    }
}
