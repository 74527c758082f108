/*
 * Removes the object destructTime seconds after it starts, first detaching its child named Camera
 * so the camera survives.
 */
using UnityEngine;
using System.Collections;

public class Trailer_Script : MonoBehaviour
{
    public float destructTime = 10;
    void Start()
    {
        StartCoroutine(SelfDestruct());
    }
    private IEnumerator SelfDestruct()
    {
        yield return new WaitForSeconds(destructTime);
        transform.FindChild("Camera").parent = null;
        Destroy(gameObject);
    }
}
