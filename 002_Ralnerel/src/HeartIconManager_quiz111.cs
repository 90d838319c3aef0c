/*
 * Hearts mark correct answers. At start, every "on" heart is hidden and the stored success count
 * is reset to 0. After that, each call to AddHeartIcon shows the heart whose id matches and saves
 * the increased count for the result screens.
 */
using UnityEngine;

public class HeartIconManager_quiz111 : MonoBehaviour
{
	public GameObject[] heartOn;
	public GameObject[] heartOff;
	private int iter;

	void Start ()
	{
		Init ();
	}
	
	void Update ()
	{
	}

	private void Init ()
	{
		iter = 0;
		PlayerPrefs.SetInt ("SuccessCount_quiz111", iter);
		foreach (GameObject go in heartOn) {
			go.SetActive (false);
		}
	}

	public void AddHeartIcon (int i)
	{
		foreach (GameObject go in heartOn) {
			if (i == go.GetComponent<Heart_quiz111> ().GetID ()) {
				go.SetActive (true);
				// The count goes up once for each matching heart, so two hearts sharing an id
				// would add 2.
				PlayerPrefs.SetInt ("SuccessCount_quiz111", ++iter);
			}
		}
	}
}
