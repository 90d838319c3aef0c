/*
 * Tracks whether the letter for the episode named in the scene's _letterConfig object has been
 * received, stored as 0 or 1 under the episode name plus letter. GetData refreshes the config and
 * the flag, creating the key as 0 when it is absent. DidYouGetTheLetter returns the flag from the
 * last read.
 */
using UnityEngine;

[System.Serializable]
public class letterDataManager_new140207 : UnityEngine.MonoBehaviour
{
	private string letterEpisodeName;
	private bool bLetter;
	private letterConfig letterCfg;
	public void Start ()
	{
		Debug.Log("letterDataManager - Start()");
		GetConfig();
	}
	public void Update ()
	{
	}
	
	public void GetConfig ()
	{
		Debug.Log("letterDataManager - GetConfig()");
		var config = GameObject.Find( "_letterConfig" );
		if( !config ) Debug.Log("Not Find letterCfg");
		else letterCfg = (letterConfig)config.GetComponent("letterConfig");
	}
	
	public bool DidYouGetTheLetter ()
	{
		Debug.Log("letterDataManager - DidYouGetTheLetter() "+bLetter);
		return bLetter;
	}
	
	public void GetData ()
	{
		GetConfig();
		Debug.Log("letterDataManager - GetData()");
		if( letterCfg.episodeName != null )
		{
			letterEpisodeName = letterCfg.episodeName + "letter";
			if( PlayerPrefs.HasKey( letterEpisodeName ) )
			{
				var episodeDataInt = PlayerPrefs.GetInt( letterEpisodeName );
				
				// Stored values other than 0 and 1 leave bLetter as it was.
				if( episodeDataInt == 0 )
				{			
					Debug.Log( letterEpisodeName + "bLetter = false;" );
					bLetter = false;
				}else if( episodeDataInt == 1 )
				{			
					Debug.Log( letterEpisodeName + "bLetter = true;" );
					bLetter = true;
				}
			}else
			{
				PlayerPrefs.SetInt( letterEpisodeName , 0);
				PlayerPrefs.Save();
				bLetter = false;
			}
		}else
		{
			Debug.Log( "데이터를 못가져옴..." );
		}
	}
	
	public void SetData ( int i )
	{
		// Uses the key built by the last GetData call and does not call PlayerPrefs.Save.
		PlayerPrefs.SetInt( letterEpisodeName , i );
		Debug.Log( "PlayerPrefs.SetInt( letterEpisodeName, i );" );
	}
	
}
