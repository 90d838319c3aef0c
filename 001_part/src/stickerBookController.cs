/*
 * Holds scene references for a sticker book screen: star, gift and gift-box objects, effects,
 * sounds and a camera. Start activates nextScene when it is set and hides the sticker book object.
 */
using UnityEngine;

[System.Serializable]
public class stickerBookController : UnityEngine.MonoBehaviour
{
	public string episodeName;
	public string chapterName;
	private int newSticker = -1;
	
	public UnityEngine.GameObject nextScene;
	public UnityEngine.GameObject cutScene;
	
	public UnityEngine.GameObject[] C1Stars;
	public UnityEngine.GameObject[] C2Stars;
	public UnityEngine.GameObject[] C3Stars;
	
	private UnityScript.Lang.Array arrPosition = new UnityScript.Lang.Array();
	
	public UnityEngine.GameObject addStarEffect;
	
	public UnityEngine.GameObject[] giftEffect;
	public UnityEngine.GameObject[] giftObject;
	
	/// <summary>
	/// Static, so all instances share one reference.
	/// </summary>
	private static dataManager dataMgr;
	
	public int newCreateGiftBoxInt;
	
	public UnityEngine.GameObject GiftBoxEnterEffect;
	public UnityEngine.Camera targetCamera;
	
	//처리된 후에 나타내줄 스티커북 오브젝트...//
	public UnityEngine.GameObject stickerBookPrefabs;
	
	private level2HomeManager homeManager;
	
	//선물 상자 관련..//
	public UnityEngine.GameObject gift01OpenObject;
	public UnityEngine.GameObject gift02OpenObject;
	public UnityEngine.GameObject gift03OpenObject;
	
	public UnityEngine.GameObject gift01CloseObject;
	public UnityEngine.GameObject gift02CloseObject;
	public UnityEngine.GameObject gift03CloseObject;
	
	public bool showGiftBoxEnterObject;
	public Transform stickerBookBG;
	
	public AudioClip getStarSE;
	public AudioClip getGiftSE;
	public AudioClip inBoxSE;
	
	private Vector3 defaultStickerBookPosition;
	private bool isTouch;
	
	public void Start ()
	{
		// nextScene is optional, but stickerBookPrefabs must be assigned for Start to finish.
		if( nextScene ) nextScene.active = true;
		stickerBookPrefabs.SetActive(false);
	}
}
