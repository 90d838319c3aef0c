/*
 * Loads and saves one episode's progress as three PlayerPrefs integers keyed by the episode name,
 * by that name plus Gift, and by that name plus GiftBox, then splits each integer into per-digit
 * counts. GetEpisodeData reads the keys, or creates them as 0, and then decodes all three. The
 * setAdd methods add to a stored value, save it and decode again. Chapter counts are static, so
 * they reflect whichever episode was loaded last.
 */
using UnityEngine;

[System.Serializable]
public class dataManager : UnityEngine.MonoBehaviour
{
	private int episodeInt;
	public string episodeName;
	public int giftInt;
	public int giftBoxInt;

	//어디 챕터인지 파악...//
	public static int C1;
	public static int C2;
	public static int C3;

	//챕터 안에 선물에 관한 데이터..
	public int G1;
	public int G2;
	public int G3;

	//각 선물 상자에 들어있는 것..//
	public int GB1;
	public int GB2;
	public int GB3;
	
	public void Start ()
	{
		C1 = 0;
		C2 = 0;
		C3 = 0;
		G1 = 0;
		G2 = 0;
		G3 = 0;
		GB1 = 0;
		GB2 = 0;
		GB3 = 0;
	}

	public void Update ()
	{
	
	}
	
	public void GetEpisodeData (string episodeName)
	{
		this.episodeName = episodeName;
		var giftName = episodeName + "Gift";
		var giftBoxName = episodeName + "GiftBox";
		
		if( PlayerPrefs.HasKey( episodeName ) )
		{
			episodeInt = PlayerPrefs.GetInt( episodeName );
			giftInt = PlayerPrefs.GetInt( giftName );
			giftBoxInt = PlayerPrefs.GetInt( giftBoxName );
		}else
		{
			PlayerPrefs.SetInt( episodeName , 0);
			PlayerPrefs.SetInt( giftName , 0);
			PlayerPrefs.SetInt( giftBoxName , 0);
			PlayerPrefs.Save();
			episodeInt = 0;
			giftInt = 0;
			giftBoxInt = 0;
		}
		
		GetChapterData();
		GetGiftData();
		GetGiftBoxData();
	}
	
	public int Get_EpisodeInt ( string episodeName )
	{
		return PlayerPrefs.GetInt( episodeName );
	}
	
	public void GetChapterData ()
	{
		C1 = 0;
		C2 = 0;
		C3 = 0;
		if( episodeInt > 0 )
		{
			var i = episodeInt;
			// Peels off thousands, hundreds, then tens by repeated subtraction. For example, 3210
			// gives C1 = 3, C2 = 2, C3 = 1, and the units digit is dropped.
			if( i >= 1000 ) for(  ; i >=1000 ; C1 += 1) i = i - 1000;
			if( i >= 100 ) for(  ; i >=100 ; C2 += 1) i = i - 100;
			if( i >= 10 ) for(  ; i >=10 ; C3 += 1) i = i - 10;
		}
	}
	
	public void GetGiftData ()
	{
		G1 = 0;
		G2 = 0;
		G3 = 0;
		if( giftInt > 0 )
		{
			var i = giftInt;
			// Gift values use hundreds, tens and units instead. For example, 101 gives G1 = 1, G2
			// = 0, G3 = 1.
			if( i >= 100 ) for(  ; i >=100 ; G1 += 1) i -= 100;
			if( i >= 10 ) for(  ; i >=10 ; G2 += 1) i -= 10;
			if( i >= 1 ) for(  ; i >=1 ; G3 += 1) i -= 1;
		}
	}
	
	public void GetGiftBoxData ()
	{
		GB1 = 0;
		GB2 = 0;
		GB3 = 0;
		if( giftBoxInt > 0 )
		{
			var i = giftBoxInt;
			if( i >= 100 ) for(  ; i >=100 ; GB1 += 1) i -= 100;
			if( i >= 10 ) for(  ; i >=10 ; GB2 += 1) i -= 10;
			if( i >= 1 ) for(  ; i >=1 ; GB3 += 1) i -= 1;
		}
	}
	
	public void setAddSticker ( int tmpInt )
	{
		// Adds to the cached value rather than a fresh read, so GetEpisodeData must have run for
		// the current episode first. The reload then refreshes every decoded field.
		episodeInt = episodeInt + tmpInt;
		PlayerPrefs.SetInt( episodeName , episodeInt);
		PlayerPrefs.Save();//세이브 해줘야 적용이 됨...
		
		if( episodeName != null ) GetEpisodeData( episodeName );
	}
	
	public void setAddGift ( int tmpInt )
	{
		giftInt = giftInt + tmpInt;
		var giftName = episodeName + "Gift";
		PlayerPrefs.SetInt( giftName , giftInt);
		PlayerPrefs.Save();//세이브 해줘야 적용이 됨...
		
		if( episodeName != null ) GetEpisodeData( episodeName );
	}
	
	public void setAddGiftBox ( int tmpInt )
	{
		giftBoxInt = giftBoxInt + tmpInt;
		var giftBoxName = episodeName + "GiftBox";
		PlayerPrefs.SetInt( giftBoxName , giftBoxInt);
		PlayerPrefs.Save();//세이브 해줘야 적용이 됨...
		
		if( episodeName != null ) GetEpisodeData( episodeName );
	}
}
