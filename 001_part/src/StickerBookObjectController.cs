/*
 * Finds the scene object named dataManager on Start, loads one episode's saved progress through
 * it, and shows a caution effect when any gift digit equals one.
 */
using UnityEngine;

[System.Serializable]
public class StickerBookObjectController : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Static, so every instance shares whichever dataManager was found last.
	/// </summary>
	private static dataManager dataMgr;

	public string episodeName;
	public UnityEngine.GameObject cautionEff;
	
	public void Start ()
	{
		UnityEngine.GameObject go = GameObject.Find("dataManager");
		dataMgr = (dataManager)go.GetComponent("dataManager");
		loadingData();
	}

	public void Update ()
	{
	}
	
	public void loadingData ()
	{
		
		if( !string.IsNullOrEmpty( episodeName ) )
		{
			dataMgr.GetEpisodeData( episodeName );
		}
		
		if( DoNotOpenThatGiftBox() ) cautionEff.SetActive( true );
	}
	
	public bool DoNotOpenThatGiftBox()
	{
		return ( dataMgr.G1 == 1 || dataMgr.G2 == 1 || dataMgr.G3 == 1 );
	}
	
	public void Disable_CautionEffectParticle()
	{
		cautionEff.SetActive(false);
	}
	
	/// <summary>
	/// Reads the static chapter counts, which hold the values for whichever episode dataManager
	/// decoded last.
	/// </summary>
	public bool isShow_Letter()
	{
		return ( dataManager.C1 >= 1 && dataManager.C2 >= 1 && dataManager.C3 >= 1 );
	}
}
