/*
 * On the medal screen, medals are revealed one at a time: the first after 0.5 s, then one every
 * 0.7 s, up to the stored success count. The effect and the next-scene object are shown after
 * that.
 */
using UnityEngine;

public class GameController_medal_quiz111 : MonoBehaviour
{
	public GameObject[] medals;
	public GameObject effect;
	public GameObject nextScene;

	private int successNumber;
	private int iter;

	void Start ()
	{
		iter = 0;
		successNumber = PlayerPrefs.GetInt ("SuccessCount_quiz111");

		InvokeRepeating ("ActiveShowMedal", 0.5f, 0.7f);
	}

	void Update ()
	{
	}

	void ActiveShowMedal ()
	{
		if (iter < successNumber) {
			// successNumber must not exceed medals.Length, or this index goes out of range.
			medals [iter++].SetActive (true);
		} else {
			CancelInvoke ("ActiveShowMedal");
			effect.SetActive (true);
			nextScene.SetActive (true);
		}
	}
}
