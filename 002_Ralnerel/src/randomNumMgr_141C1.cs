/*
 * Fills randNumArray at start with distinct random integers from rangeMin up to rangeMax minus
 * one.
 */
using UnityEngine;

public class randomNumMgr_141C1 : MonoBehaviour {
	public int[] randNumArray;
	public int rangeMin;
	public int rangeMax;
	public bool bStart = true; 

	// Use this for initialization
	void Start () {
		if (bStart) {
			SetRandomNum ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void SetRandomNum()
	{
		for (int i = 0; i < randNumArray.Length; ++i) 
		{
			randNumArray [i] = Random.Range (rangeMin, rangeMax);

			for (int j = 0; j < i; ++j) {
				if (randNumArray [i] == randNumArray [j]) {
					// Decrementing i redraws this slot; the range must hold at least
					// randNumArray.Length values.
					--i;
					break;
				}
			}
		}
	}
}
