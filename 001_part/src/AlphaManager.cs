/*
 * After waiting delayTime seconds, ActionStart sets the alpha of obj_Target's material colour to
 * value_Alpha, which defaults to 1 (fully opaque).
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AlphaManager : MonoBehaviour {
	public GameObject obj_Target;
	public float value_Alpha;
	public float delayTime;
	
	public AlphaManager (){
		value_Alpha = 1F;
	}

	public virtual IEnumerator ActionStart (){
		yield return new WaitForSeconds(delayTime);
		ActionPlay ();
		yield return null;
	}

	public virtual void ActionPlay (){
		Color color = obj_Target.renderer.material.color;
		color.a = value_Alpha;
		obj_Target.renderer.material.color = color;
	}

	public virtual void Main (){
	}
}
