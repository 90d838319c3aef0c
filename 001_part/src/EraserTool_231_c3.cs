/*
 * Serializable eraser settings: a width and a hardness, both defaulting to one.
 */
using UnityEngine;

[System.Serializable]
public class EraserTool_231_c3
{
	public float width = 1;	
	public float hardness = 1;
}
