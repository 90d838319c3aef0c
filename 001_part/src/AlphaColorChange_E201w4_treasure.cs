/*
 * Every frame, forces the material color of one `target`, or of each object in `targets` when
 * `bMultiObject` is set, to the fixed RGBA values in the four public fields, and optionally swaps
 * its shader first.
 */
using UnityEngine;

[System.Serializable]
public class AlphaColorChange_E201w4_treasure : MonoBehaviour {
	
	public GameObject target;
	
	public GameObject[] targets;
	
	public string shaderName = string.Empty;
	
	public float redValue = 1.0f;
	public float greenValue = 1.0f;
	public float blueValue = 1.0f;
	public float alphaValue = 1.0f;
	public float delayTime;
	
	public bool bMultiObject = false;
	
	public virtual void Update()
	{
		if( bMultiObject ) 
		{
			for( int i = 0; i < targets.Length; i++ )
			{
				// With a non-empty `shaderName`, the shader is looked up and assigned again on
				// every frame, before the color is written.
				if ( shaderName != string.Empty ) targets[ i ].renderer.material.shader = Shader.Find ( shaderName );    
				// All four channels are overwritten, so the color read here only supplies the
				// struct to edit.
				Color color = targets[ i ].renderer.material.color;
				color.r = redValue;
				color.g = greenValue;
				color.b = blueValue;
				color.a = alphaValue;
				targets[ i ].renderer.material.color = color;
			}
		}
		else 
		{
			if ( shaderName != string.Empty ) target.renderer.material.shader = Shader.Find ( shaderName );    
			Color color = target.renderer.material.color;
			color.r = redValue;
			color.g = greenValue;
			color.b = blueValue;
			color.a = alphaValue;
			target.renderer.material.color = color;
		}
	}
}
