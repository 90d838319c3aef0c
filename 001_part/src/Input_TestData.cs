/*
 * When the episode key already exists in PlayerPrefs, overwrites it on enable with the positive
 * chapter counts packed as decimal digits, so counts 3, 2, 1 are stored as 3210.
 */
using UnityEngine;

[System.Serializable]
public class Input_TestData : UnityEngine.MonoBehaviour
{
	public string episodeName;
	public int chapter1;
	public int chapter2;
	public int chapter3;

	public void OnEnable ()
	{
		if( PlayerPrefs.HasKey( episodeName ) )
		{
			int tempInt = 0;
			if( chapter1 > 0 )
			{
				tempInt = tempInt+chapter1*1000;
			}
			if( chapter2 > 0 )
			{
				tempInt = tempInt+chapter2*100;
			}
			if( chapter3 > 0 )
			{
				tempInt = tempInt+chapter3*10;
			}
			PlayerPrefs.SetInt( episodeName , tempInt);
		}
	}
	public void Update ()
	{
	}
}
