/*
 * Declares an empty, serializable component with no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class Bomb_Collide : MonoBehaviour
{
}
