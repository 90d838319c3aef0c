using UnityEngine;

public class SavedGoodAnswerCount_QuizS104 : MonoBehaviour {
	public string saveKeyName;
	int cnt;

	// Use this for initialization
	void Start () {
		// Resetting the saved count on Start means each scene load begins a fresh tally under
		// saveKeyName.
		cnt = 0;
		PlayerPrefs.SetInt(saveKeyName, cnt); 

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AddRightAnswerCount(){
		// Pre-increment stores the new total, so after three right answers the key holds 3.
		PlayerPrefs.SetInt(saveKeyName, ++cnt);
	}
}
