using UnityEngine;

/// <summary>
/// Painter of episode 103 chapter 3 as PainterManager drives it: the brush colours, and the clear
/// planes that SetClearTexture gives a fresh copy of clearTex, as the other painters do.
/// </summary>
[System.Serializable]
public class Ep103C3_Painter : MonoBehaviour
{
	public Color[] drawColors;

	public Texture2D clearTex;

	public GameObject obj_ClearPlane;

	public GameObject[] obj_ClearPlanes;

	private Texture2D clone_ClearTexture;

	public virtual void SetClearTexture()
	{
		Debug.Log("SetClearTexture");
		if (clearTex != null)
		{
			if (clone_ClearTexture != null)
				Destroy(clone_ClearTexture);
			clone_ClearTexture = Instantiate(clearTex, new Vector3(0, 0, 0), Quaternion.identity);
			if (obj_ClearPlane != null)
				obj_ClearPlane.renderer.material.mainTexture = clone_ClearTexture;
			for (int i = 0; i < obj_ClearPlanes.Length; i++)
			{
				obj_ClearPlanes[i].renderer.material.mainTexture = clone_ClearTexture;
			}
		}
	}
}
