/*
 * Pops myGameObject open: StartEffect collapses its x and y scale to zero, keeps z, then tweens
 * all three axes to 1 with an elastic ease over springDuration.
 */
using UnityEngine;

[System.Serializable]
public class Effect_Spring : MonoBehaviour{ 
	public float springDuration = 0.5f;
	public float springDamping = 2;
	public GameObject myGameObject;
	
	public void Start () 
	{
	}
	
	public void StartEffect() 
	{
		myGameObject.transform.localScale = new Vector3(0, myGameObject.transform.localScale.y, myGameObject.transform.localScale.z);
		myGameObject.transform.localScale = new Vector3(myGameObject.transform.localScale.x, 0, myGameObject.transform.localScale.z);
		
		// This is a static iTween value, shared by every iTween call; a damping of 2 gives 0.5.
		iTween.heightRatio = 1 / springDamping;
		iTween.ScaleTo(myGameObject, iTween.Hash("x",1,"y",1,"z",1,"easeType", iTween.EaseType.easeOutElastic,"time",springDuration));
	} 
}
