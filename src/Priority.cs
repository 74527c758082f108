/*
 * Holds one inspector-set float, priority, and has no logic.
 */
using UnityEngine;

[System.Serializable]
public class Priority : MonoBehaviour {

	public float priority;
}
