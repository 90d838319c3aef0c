/*
 * Each time this component is enabled, it assigns obj_Texture as the main texture of every
 * target's renderer material.
 */
using UnityEngine;

[System.Serializable]
public class TextureManager : MonoBehaviour
{
	public Texture 		obj_Texture;
	public GameObject[] obj_Target;
	public void OnEnable ()
	{
		for(int i=0; i<obj_Target.Length ; ++i)
			obj_Target[i].renderer.material.mainTexture = obj_Texture;
	}
}
