/*
 * After delayTime seconds, tints either the single target or, when bMultiObject is set, every
 * entry of targets to the configured RGBA colour, swapping in a shader first if one is named.
 * ReturnAlphaValue then resets the same objects to white.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

// s105c0용 알파 intro에서 투명하게 하기
[System.Serializable]
public class alphaAction_s105c0 : MonoBehaviour {

	public	GameObject	target;
	public	GameObject[]	targets;
	public	string	shaderName = string.Empty;
	public	float	redValue = 1.0f;
	public	float	greenValue = 1.0f;
	public	float	blueValue = 1.0f;
	public	float	alphaValue = 1.0f;

	public	float	delayTime;

	public	bool	bMultiObject;

	public	IEnumerator	ActionStart()
	{
		yield return new WaitForSeconds(delayTime);
		ActionPlay();
		yield return null;
	}

	public	void	ActionPlay()
	{
		if ( bMultiObject == true )
		{
			for ( var i = 0; i < targets.Length; i++ )
			{
				// An empty shaderName leaves the material's current shader and only the colour
				// changes.
				if ( shaderName != string.Empty )
					targets[i].renderer.material.shader = Shader.Find(shaderName);
				targets[i].renderer.material.color = new Color( redValue, greenValue, blueValue, alphaValue );
			}
		}
		else
		{
			if ( shaderName != string.Empty )
				target.renderer.material.shader = Shader.Find(shaderName);
			target.renderer.material.color = new Color( redValue, greenValue, blueValue, alphaValue );
		}
	}

	// 복구하는 곳
	public	void	ReturnAlphaValue()
	{
		if ( bMultiObject == true )
		{
			for ( var i = 0; i < targets.Length; i++ )
			{
				// The reset writes opaque white rather than any colour read before ActionPlay, and
				// leaves a swapped shader in place.
				targets[i].renderer.material.color = new Color( 1, 1, 1, 1 );
			}
		}
		else
		{
			target.renderer.material.color = new Color( 1, 1, 1, 1 );
		}
	}
}
