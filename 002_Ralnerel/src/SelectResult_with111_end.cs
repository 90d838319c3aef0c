using UnityEngine;

public class SelectResult_with111_end : MonoBehaviour {
	public GameObject[] resultScene;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable()
	{
		// Reads only the "SuccessCount" key; more than 2 picks resultScene[0], missing or lower
		// picks resultScene[1].
		if(PlayerPrefs.HasKey("SuccessCount") && PlayerPrefs.GetInt("SuccessCount") >2)
		{
			resultScene[0].SetActive(true);
		}
		else
		{
			resultScene[1].SetActive(true);
		}

	}
}
