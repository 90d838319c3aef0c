/*
 * Deletes an episode's three progress keys once, on the first frame it runs while active, then
 * deactivates itself and replaces removeEpisodeName with a result message.
 */
using UnityEngine;

[System.Serializable]
public class remove : UnityEngine.MonoBehaviour
{
	public string removeEpisodeName;
	
	public void Start ()
	{
	}
	
	public void Update ()
	{
		bool b = true;
		if( this.active == b )
		{
			if( PlayerPrefs.HasKey( removeEpisodeName ) )
			{
				// The Gift and GiftBox keys are removed only when the episode key itself exists.
				PlayerPrefs.DeleteKey( removeEpisodeName );
				var giftName = removeEpisodeName + "Gift";
				PlayerPrefs.DeleteKey( giftName );
				var giftBoxName = removeEpisodeName + "GiftBox";
				PlayerPrefs.DeleteKey( giftBoxName );
				this.active = false;
				removeEpisodeName = "에피소드 데이터 삭제 성공..";
			}else
			{
				removeEpisodeName = "지울 에피소드 데이터 못찾음..";
			}
			this.active = false;
		}
	}
}
