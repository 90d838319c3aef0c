/*
 * Plays a good-answer animation: each effect object is copied in place and activated, then this
 * object is tweened from x 10 to x 0 and, after a 0.6 s delay, on to x -10.
 */
using UnityEngine;

public class GoodAnswerGetHeart_with111 : MonoBehaviour {
	public GameObject[] eff;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void StartAction()
	{
		foreach(GameObject go in eff)
		{
			GameObject effect = Instantiate(go.gameObject, go.transform.position, go.transform.rotation);
			effect.SetActive(true);
		}
		transform.position = new Vector3(10f, transform.position.y, transform.position.z);
		iTween.MoveTo(gameObject, iTween.Hash("x",0f,"delay",0f,"time",0.6f,"easeType",iTween.EaseType.easeOutCubic));
		iTween.MoveTo(gameObject, iTween.Hash("x",-10f,"delay",0.6f,"time",0.6f,"easeType",iTween.EaseType.easeInCubic));
	}
}
