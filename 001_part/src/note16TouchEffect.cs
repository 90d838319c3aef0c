/*
 * Spawns fxObj at the origin of musicEffect2DCamera's ray through each mouse-press point and
 * destroys it a second later; with autoPlay, clicks are ignored and a random screen point is used
 * every 0.9 s, starting after 0.5 s.
 */
using UnityEngine;

public class note16TouchEffect : MonoBehaviour
{
	public GameObject fxObj;
	
	public Camera musicEffect2DCamera;
	public bool autoPlay  = false;
	
	void Start () {
		if(autoPlay)
		InvokeRepeating("randomPlay",0.5f,0.9f);
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0) && !autoPlay)
		{
			PlayEffect(Input.mousePosition);
		}
	}
	
	void PlayEffect(Vector3 v)
	{
		Ray ray = musicEffect2DCamera.ScreenPointToRay(v);
		Destroy(Instantiate(fxObj,ray.origin,Quaternion.identity),1f);
	}
	
	void randomPlay()
	{
		Vector3 mo = new Vector3(Random.Range(0,Screen.width),Random.Range(0,Screen.height),0);
		PlayEffect(mo);
	}
}
