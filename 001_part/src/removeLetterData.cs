/*
 * Resets the letter flag of the episode named in _letterConfig to 0 on the first frame it runs
 * while active, records a result message, then deactivates itself.
 */
using UnityEngine;

[System.Serializable]
public class removeLetterData : UnityEngine.MonoBehaviour
{
	public string resultOfComment;
	
	private string EpisodeName;
	private string letterEpisodeName;
	private letterConfig letterCfg;
	
	public void Start () {
		GetConfig();
		
	}
	
	public void GetConfig ()
	{
		var config = GameObject.Find( "_letterConfig" );
		letterCfg = (letterConfig)config.GetComponent("letterConfig");
		EpisodeName = letterCfg.episodeName;
	}
	
	public void Update ()
	{
		bool b = true;
		//이 컴포넌트가 활성화 되면 작동함..
		if( this.active == b )
		{
			letterEpisodeName = EpisodeName+"letter";
			if( PlayerPrefs.HasKey( letterEpisodeName ) )
			{
				// The key is kept and set to 0 rather than deleted, so GetData later reads it as
				// no letter received.
				PlayerPrefs.SetInt( letterEpisodeName , 0 );
				resultOfComment = "에피소드 데이터 삭제 성공..";
			}else
			{
				resultOfComment = "지울 에피소드 데이터 못찾음..";
			}
			this.active = false;
		}
	}
}
