using UnityEngine;

[System.Serializable]
public class Controller_Plugin : MonoBehaviour {

	public GameObject RecordObject;
	public GameObject UIRoot;

	// Use this for initialization
	public virtual void  Start () {	
	}

	// Update is called once per frame
	public virtual void  Update () {
		
		// Build indices 1 to 3 hide the interface; index 0 and all later scenes keep it shown.
		// Rechecked every frame.
		if (Application.loadedLevel == 1 || Application.loadedLevel == 2 || Application.loadedLevel == 3 ){
			RecordObject.SetActive(true);
			UIRoot.SetActive(false);
		}else{
			// RecordObject is activated in both branches, so it stays shown in every scene.
			RecordObject.SetActive(true);
			UIRoot.SetActive(true);
		}
	}
}
