/*
 * Serializable brush settings holding width, hardness and spacing values.
 */
using UnityEngine;

[System.Serializable]
public class BrushTool_231_c3
{
	public float width = 1;
	public float hardness;	
	public float spacing = 10;
}
