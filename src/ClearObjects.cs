/*
 * Each physics step, once dependent is null or a destroyed object, schedules this object's
 * destruction wait seconds later.
 */
using UnityEngine;

[System.Serializable]
public class ClearObjects : MonoBehaviour
{
    public Transform dependent;
    public float wait = 0;

    public virtual void FixedUpdate()
    {
        if (dependent == null || dependent.Equals(null)) Destroy(this.gameObject, wait);
    }
}
