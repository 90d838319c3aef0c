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
		// Counts the right answers the quiz saved, one "SuccessCount_With111_<i>" key a question (1
		// right, 0 not); 3 or more pick resultScene[0], fewer resultScene[1].
		int successCount = 0;
		for(int i = 0; PlayerPrefs.HasKey("SuccessCount_With111_" + i); i++)
			successCount += PlayerPrefs.GetInt("SuccessCount_With111_" + i);
		if(successCount >2)
		{
			resultScene[0].SetActive(true);
		}
		else
		{
			resultScene[1].SetActive(true);
		}

	}
}
