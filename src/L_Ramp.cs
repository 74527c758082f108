/*
 * Sets in_pipe on a Bomb-tagged object's Bomb_Default while it overlaps this trigger, and clears
 * it on exit.
 */
using UnityEngine;

[System.Serializable]
public class L_Ramp : MonoBehaviour 
{
	void OnTriggerEnter(Collider @object)
	{
		if(@object.gameObject.tag == "Bomb")
			@object.GetComponent<Bomb_Default>().in_pipe = true;
	}                  
                 
	void OnTriggerExit(Collider @object)
	{
		if(@object.gameObject.tag == "Bomb")
			@object.GetComponent<Bomb_Default>().in_pipe = false;
	}
}
