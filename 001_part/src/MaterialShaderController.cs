/*
 * After delayTime seconds, ActionStart replaces target's material shader with the shader found
 * under a fixed name.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MaterialShaderController : MonoBehaviour {
	public float delayTime;
	public GameObject target;
	public string shaderName;
	
	
	public MaterialShaderController (){
		shaderName = "Transparent/Diffuse";
	}
	public virtual IEnumerator ActionStart (){
		yield return new WaitForSeconds(delayTime);
		ActionPlay ();
		yield return null;
	}

	public virtual void ActionPlay (){
		// Shader.Find returns null when no shader with that name is included in the build.
		target.renderer.material.shader = Shader.Find("Unlit/Transparent Cutout");
	}

	public virtual void Main (){
	}
}
