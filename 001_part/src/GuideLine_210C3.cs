/*
 * Colours the attached LineRenderer yellow on start, then sets both ends to the yellow or red
 * field when sent SetYellow or SetRed.
 */
using System;
using UnityEngine;

[Serializable]
public class GuideLine_210C3 : MonoBehaviour
{
	public Color colorYellow = Color.yellow;
	public Color colorRed = Color.red;

	private LineRenderer line;


	public void Start()
	{
		line = gameObject.GetComponent(typeof(LineRenderer)) as LineRenderer;
		
		SetYellow();
	}

	public void SetYellow()
	{
		line.SetColors(colorYellow, colorYellow);
	}
	
	public void SetRed()
	{
		line.SetColors(colorRed, colorRed);
	}
}
