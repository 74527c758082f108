/*
 * Core_Piece only holds ore transforms; its Start and Update are empty. u gives ore an upward
 * local impulse and torque on start, and destroys its own object on touching InnerCore.
 */
using UnityEngine;

[System.Serializable]
public class Core_Piece : MonoBehaviour
{
    public Transform[] attached_ore;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}

[System.Serializable]
public class u : MonoBehaviour
{
    public Transform ore;

    public virtual void Start()
    {
        ore.rigidbody.AddRelativeForce(0, 27, 0, ForceMode.Impulse);
        ore.rigidbody.AddRelativeTorque(0, 0, 10);
    }

    public virtual void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.name == "InnerCore") Destroy(this.gameObject);
    }
}
