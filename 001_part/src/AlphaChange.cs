/*
 * Every frame, sets the alpha of the material color on target, or on each of targets when
 * bMultiObject is set, to alphaValue. When shaderName is non-empty, it first swaps in the shader
 * found by that name, again on every frame.
 */
using UnityEngine;

[System.Serializable]
public class AlphaChange : MonoBehaviour {
	public GameObject target;
	public GameObject[] targets;
	public string shaderName = string.Empty;
	public float alphaValue = 1;
	public float delayTime;
	
	public bool bMultiObject;

	//Update is called once per frame
	public virtual void Update () {
		if(bMultiObject) {
			for(int i = 0; i < targets.Length; i++) {
				if(shaderName != string.Empty){
					targets[i].renderer.material.shader = Shader.Find(shaderName);
				}
				Color color = targets[i].renderer.material.color;
				color.a = alphaValue;
				targets[i].renderer.material.color = color;
			}
		}
		else {
			if(shaderName != string.Empty){
				target.renderer.material.shader = Shader.Find(shaderName);
			}
			Color color = target.renderer.material.color;
			color.a = alphaValue;
			target.renderer.material.color = color;
		}
	}
}
