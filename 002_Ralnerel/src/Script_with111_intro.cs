/*
 * Clicking this object's collider turns on the click sound and loads nextScene after delayTime
 * seconds.
 */
using UnityEngine;

public class Script_with111_intro : MonoBehaviour {

	public string nextScene;
	public GameObject clickSound;
	public float delayTime;
	void Start () {
	
	}
	

	void Update () {
	
	}

	public void OnMouseDown()
	{
		clickSound.SetActive(true);
		Invoke("ActiveNextScene",delayTime);
	}

	void ActiveNextScene()
	{
		Application.LoadLevel(nextScene.ToString());
	}
}
