/*
 * When a trigger is entered, turns Flame on for objects tagged Bomb and destroys itself on an
 * object named WaterMask; nothing happens while Flame is unassigned.
 */
using UnityEngine;

[System.Serializable]
public class Burn : MonoBehaviour
{
    public GameObject Flame;

    public virtual void OnTriggerEnter(Collider collision)
    {
        if (Flame != null)
        {
            if (collision.gameObject.CompareTag("Bomb")) Flame.SetActive(true);
            else if (collision.gameObject.name == "WaterMask") Destroy(this.gameObject);
        }
    }
}
