/*
 * Stores per-level values for other scripts to read: bounds, zoom and scroll values, a start
 * point, stocks of five items, hint objects and their cost. Its own Start and Update are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class Level_Properties : MonoBehaviour
{
	public string next_level;
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
	public float minZoom;
	public float maxZoom;
	public float scrollSpeed;
	public Vector2 cameraStart;
	
	public int rampStock;
	public int lRampStock;
	public int magnetStock;
	public int bridgeStock;
	public int blockadeStock;
	
	public int level_state = 1;
	
	public GameObject[] trigger_hints;
	public int hint_cost = 200;
	
	public float additional_victory_delay;
	public void Start()
	{
	}
	
	public void Update()
	{
	}
}
