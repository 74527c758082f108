/*
 * Holds an integer Ranks array and five Transform arrays, one per rank, that are set on the
 * component. Start and Update do nothing.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Game_Properties : MonoBehaviour
{
	public int[] Ranks;

	public Transform[] Rank1_unlocks;

	public Transform[] Rank2_unlocks;

	public Transform[] Rank3_unlocks;

	public Transform[] Rank4_unlocks;

	public Transform[] Rank5_unlocks;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
