using UnityEngine;

public class ShakeStarManager_with111 : MonoBehaviour {
	public GameObject[] star;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void ActionAnimation()
	{
		foreach(GameObject go in star)
		{
			// Each star needs an ActionAnimation receiver, as SendMessage requires one by default.
			go.SendMessage("ActionAnimation");
		}
	}
	public void StopAnimation()
	{
		foreach(GameObject go in star)
		{
			go.SendMessage("StopAnimation");
		}
		// Hiding the object after stopping the stars keeps no tween running on them.
		gameObject.SetActive(false);
	}
}
