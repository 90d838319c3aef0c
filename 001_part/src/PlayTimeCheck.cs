/*
 * Adds the seconds between a StartPlayTime call and the next CalculatePlayTime call to a running
 * total, which Start loads from PlayerPrefs key "PlayTime".
 */
using System;
using UnityEngine;

public class PlayTimeCheck : MonoBehaviour
{
	int totalPlayTime = 0;
	DateTime t1;
	TimeSpan t2;
	bool bStartTimeCheck = false;
	
	public PlayTimeCheck()
	{
	}
	
	// Use this for initialization
	public void Start () {
		totalPlayTime = PlayerPrefs.GetInt("PlayTime",0);
	}
	
	public void StartPlayTime()
	{
		bStartTimeCheck = true;
		
		t1 = DateTime.Now; 

	}
	
	public void CalculatePlayTime()
	{
		if(bStartTimeCheck==true)
		{
			t2 = DateTime.Now - t1;
			
			int seconds = (int)(t2.TotalSeconds);
			
			Debug.Log( "time : "+seconds);
				
				// Clearing the flag means a repeat call adds nothing until StartPlayTime runs
				// again.
				bStartTimeCheck = false;
				
				totalPlayTime = totalPlayTime + seconds;
				
				PlayerPrefs.SetInt("PlayTime",totalPlayTime);
			
		}
	
	}

}
