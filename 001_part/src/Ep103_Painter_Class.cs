/*
 * Serializable settings holders for line, eraser, brush and stroke tools, holding only public
 * fields with defaults that Unity can show and save in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class LineTool_105C3
{
	public float width = 1;
}

[System.Serializable]
public class EraserTool_105C3
{
	public float width 		= 1;
	public float hardness 	= 1;
}

[System.Serializable]
public class BrushTool_105C3
{
	public float width 		= 1;
	public float hardness;
	public float spacing 	= 10;
}

[System.Serializable]
public class Stroke_105C3
{
	public bool enabled;
	public float width = 1;
}
