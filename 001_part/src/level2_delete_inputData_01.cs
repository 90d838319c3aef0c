/*
 * Two on-screen tool panels for stored episode data. The first deletes the episode, Gift and
 * GiftBox keys for several name prefixes followed by the numbers 100 to 999, then reports how many
 * keys were removed. The second writes the value 3330 under the prefixes ep and eps followed by
 * the numbers 200 to 299, then reports the count. Cancle in either panel quits the application.
 */
using UnityEngine;

[System.Serializable]
public class DeleteAllData_Of_Device : UnityEngine.MonoBehaviour
{
	public UnityEngine.GUIText result_GuiText;
	private string targetEpisodeName;
	private int delete_Count;

	public void Start ()
	{
		delete_Count = 0;
	}

	public void Update ()
	{
	
	}
	
	public void OnGUI ()
	{
		GUILayout.BeginArea( new Rect(Screen.width/2-150 , Screen.height/2 +50 ,300 ,100 ),"선택하세요",GUI.skin.window);
		if( GUI.Button( new Rect( 3 , 20 , 297 , 30 ),"Delete") )
		{
			// delete_Count is not reset between presses, so the shown total accumulates over
			// repeated deletes.
			onDelete( "e" );
			onDelete( "E" );
			onDelete( "ep" );
			onDelete( "EP" );
			onDelete( "eps" );
			onDelete( "EPS" );
			onDelete( "eng" );
			onDelete( "Eng" );
			onDelete( "ENG" );
			ViewResult();
		}
		if( GUI.Button( new Rect( 3 , 55 , 297 , 30 ),"Cancle") )
		{
			Application.Quit();
		}
		GUILayout.EndArea();
	}
	
	public void onDelete ( string ts )
	{
		int i = 0;
		targetEpisodeName = ts.ToString();
			
		// Each number is appended in decimal, so prefix100 through prefix999 are checked: 900
		// names and 2,700 key checks per prefix.
		for ( i = 100 ; i < 1000 ; i++)
		{
			string tempEpisodeName = targetEpisodeName + i;
			string tempGiftName = tempEpisodeName + "Gift";
			string tempGiftBoxName = tempEpisodeName + "GiftBox";
			if( PlayerPrefs.HasKey( tempEpisodeName ) )
			{
				PlayerPrefs.DeleteKey ( tempEpisodeName  );
				delete_Count += 1;
			}
			if( PlayerPrefs.HasKey( tempGiftName ) )
			{
				PlayerPrefs.DeleteKey ( tempGiftName );
				delete_Count += 1;
			}
			if( PlayerPrefs.HasKey( tempGiftBoxName ) )
			{
				PlayerPrefs.DeleteKey ( tempGiftBoxName );
				delete_Count += 1;
			}
		}
	}
	
	public void ViewResult()
	{
		result_GuiText.text = "총 "+ delete_Count + "개의 데이터를 삭제하였습니다.";
	}
}


[System.Serializable]
public class d : UnityEngine.MonoBehaviour
{
	public UnityEngine.GUIText result_GuiText;
	private string targetEpisodeName;
	private int input_Count;

	public void Start ()
	{
		input_Count = 0;
	}

	public void Update ()
	{
	
	}
	
	public void OnGUI ()
	{
		GUILayout.BeginArea( new Rect(Screen.width/2-150 , Screen.height/2 +50 ,300 ,100 ),"선택하세요",GUI.skin.window);
		if( GUI.Button( new Rect( 3 , 20 , 297 , 30 ),"Input") )
		{
			onInput("ep");
			onInput("eps");
			ViewResult();
		}
		if( GUI.Button( new Rect( 3 , 55 , 297 , 30 ),"Cancle") )
		{
			Application.Quit();
		}
		GUILayout.EndArea();
	}
	
	public void onInput ( string ts )
	{
		int i = 0;
		targetEpisodeName = ts.ToString();
			
		for ( i = 200 ; i < 300 ; i++)
		{
			string tempEpisodeName = targetEpisodeName + i;
			// In dataManager's decoding, 3330 means three in each chapter digit. Existing values
			// are overwritten, and each press adds 200 to the count.
			PlayerPrefs.SetInt ( tempEpisodeName , 3330 );
			input_Count += 1;
		}
	}
	
	public void ViewResult()
	{
		result_GuiText.text = "총 "+ input_Count + "개의 데이터를 추가 하였습니다.";
	}
}
