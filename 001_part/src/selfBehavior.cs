/*
 * Drives one jumping object in a gift-collecting game. On success, playJump plays the success clip
 * and lobs core in an arc while carrying this object to just above the gift sack; JumpSuccess then
 * adds to the game manager's counter, enlarges the sack and hides this object. On failure, pang
 * plays the failure clip, shakes this object, hides core and shows the end effect before
 * deactivating. UpDownMove bobs core twice and then sets isUpDown, which Update clears at random.
 */
using UnityEngine;
using System.Collections;

public class selfBehavior : MonoBehaviour 
{
	public GameObject core; //container

	/// <summary>
	/// Core rises by this height in the first half of lobTime and falls by the same height in the
	/// second half, so its net vertical change is zero.
	/// </summary>
	private float lobHeight = 2.5f; 

	private float lobTime = 1.5f;

	private Vector3 targetPosition;

	public GameObject endEffect;
	public GameObject gameManager;
	public GameObject giftSack;

	public AudioClip O_feedBack;
	public AudioClip X_feedBack;

	private bool isUpDown;

	public void Start () 
	{
		targetPosition = giftSack.gameObject.transform.position; 

		// The landing point is 0.2 units above the sack's position. It is read once here, so the
		// jump will not follow the sack if it moves later.
		targetPosition.y += 0.2f;

		isUpDown = false;
	}
	

	public void Update () 
	{
		// The integer Random.Range excludes its upper bound and returns 0 to 99, giving a 1-in-100
		// chance per frame.
		if(isUpDown == true && Random.Range(0, 100) == 0)
			isUpDown = false;
	}

	public IEnumerator UpDownMove()
	{
		//up
		core.gameObject.transform.position = core.gameObject.transform.position = new Vector3(core.gameObject.transform.position.x, core.gameObject.transform.position.y + 0.13f, core.gameObject.transform.position.z);

		yield return new WaitForSeconds(0.3f);

		//down
		core.gameObject.transform.position = core.gameObject.transform.position = new Vector3(core.gameObject.transform.position.x, 0, core.gameObject.transform.position.z);

		yield return new WaitForSeconds(0.3f);

		//up
		core.gameObject.transform.position = core.gameObject.transform.position = new Vector3(core.gameObject.transform.position.x, core.gameObject.transform.position.y + 0.13f, core.gameObject.transform.position.z);		
		
		yield return new WaitForSeconds(0.3f);
		
		//down
		core.gameObject.transform.position = core.gameObject.transform.position = new Vector3(core.gameObject.transform.position.x, 0, core.gameObject.transform.position.z);

		EnableUpDown ();
	}

	public void EnableUpDown()
	{
		isUpDown = true;
	}

	public void playJump()
	{
		isUpDown = false;

		this.audio.PlayOneShot (O_feedBack);

		// With lobTime 1.5, core rises 2.5 over 0.75 s. The delayed tween below then drops it 2.5
		// over the next 0.75 s, while the MoveTo carries this object toward the target over the
		// full 1.5 s, tracing an arc.
		iTween.MoveBy (core, iTween.Hash ("y", lobHeight, "time", lobTime/2, "easeType", iTween.EaseType.easeOutQuad));
		
		iTween.MoveBy (core, iTween.Hash("y", -lobHeight, "time", lobTime/2, "delay", lobTime/2, "easeType", iTween.EaseType.easeInCubic));
		
		// iTween calls JumpSuccess by name on this object when the move finishes.
		iTween.MoveTo (this.gameObject, iTween.Hash("position", targetPosition, "time", lobTime, "easeType", iTween.EaseType.linear, "oncomplete", "JumpSuccess", "oncompletetarget", this.gameObject ));
	}

	public IEnumerator JumpSuccess()
	{
		gameManager.gameObject.GetComponent<s201C1GameManager> ().AddSuccessGiftCounter ();

		endEffect.SetActive (true);

		//==========
		// 획득했을떄 사라지게
		//==========
		
		//scale Up
		giftSack.gameObject.transform.localScale = giftSack.gameObject.transform.localScale = new Vector3(giftSack.gameObject.transform.localScale.x * 1.1f, giftSack.gameObject.transform.localScale.y * 1.1f, giftSack.gameObject.transform.localScale.z * 1.1f);

		yield return new WaitForSeconds(0.3f);
		
		//scale 2
		giftSack.gameObject.transform.localScale = giftSack.gameObject.transform.localScale = new Vector3(2, 2, 2);

		yield return new WaitForSeconds(0.5f);

		//self disable
		this.gameObject.SetActive (false);

	}

	public IEnumerator pang()
	{
		isUpDown = false;

		this.audio.PlayOneShot (X_feedBack);

		// The shake offsets +0.05, -0.1, +0.1 and -0.05 sum to zero, so x ends where it began
		// after 0.6 s.
		iTween.MoveBy (this.gameObject, iTween.Hash("x", 0.05f, "time", 0.1f, "easeType", iTween.EaseType.linear));
		
		iTween.MoveBy (this.gameObject, iTween.Hash("x", -0.1f, "time", 0.2f, "delay", 0.1f, "easeType", iTween.EaseType.linear));

		iTween.MoveBy (this.gameObject, iTween.Hash("x", 0.1f, "time", 0.2f, "delay", 0.3f, "easeType", iTween.EaseType.linear));

		iTween.MoveBy (this.gameObject, iTween.Hash("x", -0.05f, "time", 0.1f, "delay", 0.5f, "easeType", iTween.EaseType.linear));

		yield return new WaitForSeconds(0.5f);

		core.gameObject.SetActive (false);

		endEffect.SetActive (true);

		yield return new WaitForSeconds(0.5f);

		this.gameObject.SetActive (false);

	}

}
