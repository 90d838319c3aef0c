/*
 * Serializable line tool settings holding only a width.
 */
using UnityEngine;

[System.Serializable]
public class LineTool_231_c3
{
	public float width = 1;	
}
