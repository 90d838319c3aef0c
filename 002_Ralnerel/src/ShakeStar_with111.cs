using UnityEngine;

public class ShakeStar_with111 : MonoBehaviour {
	public Transform[] pos;
	private int rnd = -1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ActionAnimation()
	{
			rnd = Random.Range(0,pos.Length);
			// oncomplete calls this method again, so the star hops between random points every
			// 0.25 s until StopAnimation.
			iTween.MoveTo(gameObject, iTween.Hash("position",pos[rnd].position,"time",0.25f,"easeType",iTween.EaseType.linear,"oncomplete","ActionAnimation", "oncompletetarget", gameObject));
	}
	public void StopAnimation()
	{
		// Stops the tween and its oncomplete, which ends the hop loop.
		iTween.Stop(gameObject);
	}
}
