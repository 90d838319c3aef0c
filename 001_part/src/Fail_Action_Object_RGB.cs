/*
 * After delayTime seconds, ActionStart tints itemObj's material a flat grey, darker (64 of 255)
 * when its argument is 0 and lighter (128) otherwise, with alpha taken from alphaValue on the same
 * 0 to 255 scale.
 */
using UnityEngine;
using System.Collections;

public class Fail_Action_Object_RGB : MonoBehaviour
{
	public GameObject itemObj;
	public float delayTime;
	/// <summary>
	/// Divided by 255 when applied, so the default 255 gives full opacity.
	/// </summary>
	public float alphaValue = 255;
	private int index;
	
	void Start()
	{
		Debug.Log("Start Start Fail");
	}
	
	void Update()
	{
	}
	
	IEnumerator ActionStart(int bRpeatAction)
	{
		yield return new WaitForSeconds(delayTime);
		if(bRpeatAction == 0)
		{
			if(itemObj != null)
			{
				Color color = itemObj.renderer.material.color;
				color.r = 64/255.0f;
				color.g = 64/255.0f;
				color.b = 64/255.0f;
				color.a = alphaValue/255.0f;
				itemObj.renderer.material.color = color;
			}
		}
		else
		{
			if(itemObj != null)
			{
				Color color = itemObj.renderer.material.color;
				color.r = 128/255.0f;
				color.g = 128/255.0f;
				color.b = 128/255.0f;
				color.a = alphaValue/255.0f;
				itemObj.renderer.material.color = color;
			}
		}
	}
	
	void SetIndex(int input)
	{
		index = input;
	}
}
