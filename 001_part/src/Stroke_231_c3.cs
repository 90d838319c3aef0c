/*
 * Serializable stroke settings: an on/off flag and a width defaulting to one.
 */
using UnityEngine;

[System.Serializable]
public class Stroke_231_c3
{
	public bool enabled;	
	public float width = 1;	
}
