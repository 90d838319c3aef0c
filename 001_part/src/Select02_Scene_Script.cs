/*
 * Lets the player pick one of three creams by clicking it, then plays a timed sequence that
 * decorates the cake and moves on to the next scene. Update records a left click, and FixedUpdate
 * raycasts from targetCamera and matches the hit object's name. A match shows that cream's hand
 * objects, saves the choice to PlayerPrefs, turns touch off, and starts the matching PickUpCream
 * coroutine. The coroutine animates the cream into the robot hand, calls the shared decoration
 * helpers, activates nextScene and deactivates this object. isTouch starts false, so clicks are
 * ignored until EnableTouch is called.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Select02_Scene_Script : MonoBehaviour
{
	/// <summary>
	/// Must carry a miniGameMgr component, because SetEffectCake reads the selected cake from it.
	/// </summary>
	public GameObject gameMgr;
	
	public Camera targetCamera;
	
	public GameObject mainCamera;
	
	/// <summary>
	/// Must carry an AnimationMgr component, which the PickUpCream coroutines use to play the arm
	/// animation.
	/// </summary>
	public GameObject robotArm;
	
	public GameObject robotHand;
	
	public GameObject baseParents;
	
	public GameObject cream01;
	
	public GameObject cream02;
	
	public GameObject cream03;
	
	/// <summary>
	/// Objects switched on for cream01, one array per cream, during that cream's coroutine.
	/// </summary>
	public GameObject[] setActiveCream01;
	
	public GameObject[] setActiveCream02;
	
	public GameObject[] setActiveCream03;
	
	/// <summary>
	/// Objects switched off for every cream once its decoration appears.
	/// </summary>
	public GameObject[] setDeactiveBread;
	
	public GameObject nextScene;
	
	public GameObject selectPink;
	
	public GameObject selectWhite;
	
	public GameObject selectBlack;
	
	public GameObject spray;
	
	public GameObject effect_Cake;
	
	private bool isTouch;
	
	/// <summary>
	/// Holds a click from Update until the next FixedUpdate reads it. GetMouseButtonDown is only
	/// true in the frame of the press, and FixedUpdate may run zero or several times in a frame, so
	/// reading it there directly could miss clicks.
	/// </summary>
	private bool mouseDownPending;
	
	public GameObject[] DoraHand0101;
	
	public GameObject[] DoraHand0102;
	
	public GameObject[] DoraHand0103;
	
	public GameObject[] DoraHand0201;
	
	public GameObject[] DoraHand0202;
	
	public GameObject[] DoraHand0203;
	
	public GameObject[] DoraHand0301;
	
	public GameObject[] DoraHand0302;
	
	public GameObject[] DoraHand0303;
	
	public AudioClip soundEffect01;
	
	public virtual new void Start()
	{
	}
	
	private void Update()
	{
		if (Input.GetMouseButtonDown(0) && Time.timeScale != 0)
		{
			mouseDownPending=true;
		}
	}
	
	public virtual new void FixedUpdate()
	{
		RaycastHit hit=default(RaycastHit);
		GameObject targetObject=null;
		Ray ray=targetCamera.ScreenPointToRay(Input.mousePosition);
		// The flag is read and cleared on every physics step, so a click that misses every
		// collider, or arrives while touch is off, is dropped rather than kept for later.
		bool mouseDown=mouseDownPending;
		mouseDownPending=false;
		// Only colliders within 20 units of the camera along the ray count.
		if (mouseDown && (getIsTouch() && Physics.Raycast(ray,out hit,(float)20F)))
		{
			if (Time.timeScale == 0)
			{
				return;
			}
			targetObject=hit.transform.gameObject;
			// The choice depends only on the hit object's name, so a click on an object with any
			// other name does nothing.
			String _switch1=targetObject.name;
			if (_switch1 == "cream_01")
			{
				// Indexes 0 to 2 are used directly, so each DoraHand array needs at least three
				// entries.
				DoraHand0101[0].SetActive(true);
				DoraHand0101[1].SetActive(true);
				DoraHand0101[2].SetActive(true);
				DoraHand0201[0].SetActive(true);
				DoraHand0201[1].SetActive(true);
				DoraHand0201[2].SetActive(true);
				DoraHand0301[0].SetActive(true);
				DoraHand0301[1].SetActive(true);
				DoraHand0301[2].SetActive(true);
				PlayerPrefs.SetString("ep107DATA_Cream", "cream01");
				PlayerPrefs.SetInt("ep107DATA_MadeCakeStep", 2);
				// Turning touch off before starting the coroutine stops a second click from
				// starting another sequence while this one runs.
				DisableTouch();
				StartCoroutine(PickUpCream01(cream01));
			}
			else if (_switch1 == "cream_02")
			{
				DoraHand0102[0].SetActive(true);
				DoraHand0102[1].SetActive(true);
				DoraHand0102[2].SetActive(true);
				DoraHand0202[0].SetActive(true);
				DoraHand0202[1].SetActive(true);
				DoraHand0202[2].SetActive(true);
				DoraHand0302[0].SetActive(true);
				DoraHand0302[1].SetActive(true);
				DoraHand0302[2].SetActive(true);
				PlayerPrefs.SetString("ep107DATA_Cream", "cream02");
				PlayerPrefs.SetInt("ep107DATA_MadeCakeStep", 2);
				DisableTouch();
				StartCoroutine(PickUpCream02(cream02));
			}
			else if (_switch1 == "cream_03")
			{
				DoraHand0103[0].SetActive(true);
				DoraHand0103[1].SetActive(true);
				DoraHand0103[2].SetActive(true);
				DoraHand0203[0].SetActive(true);
				DoraHand0203[1].SetActive(true);
				DoraHand0203[2].SetActive(true);
				DoraHand0303[0].SetActive(true);
				DoraHand0303[1].SetActive(true);
				DoraHand0303[2].SetActive(true);
				PlayerPrefs.SetString("ep107DATA_Cream", "cream03");
				PlayerPrefs.SetInt("ep107DATA_MadeCakeStep", 2);
				DisableTouch();
				StartCoroutine(PickUpCream03(cream03));
			}
		}
	}
	
	/// <summary>
	/// Runs the pink cream sequence from start to end in about 9.1 seconds of waits. The cream
	/// grows, shrinks, moves onto the robot hand, and becomes its child so it follows the arm
	/// animation. Then the decoration appears, the cream returns to baseParents, and the next scene
	/// takes over.
	/// </summary>
	public virtual IEnumerator PickUpCream01(GameObject targetObject)
	{
		selectPink.SetActive(true);
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x * (float)1.35F, "y", targetObject.transform.localScale.y * (float)1.35F, "z", targetObject.transform.localScale.z * (float)1.35F, "time", 0.5F));
		yield return new WaitForSeconds(4);
		// The 0.7 factor is applied to the scale at this moment, after the 0.5 s tween has
		// finished. For example, a scale of 1 grows to 1.35 and then settles at 1.35 × 0.7 =
		// 0.945.
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x * (float)0.7F, "y", targetObject.transform.localScale.y * (float)0.7F, "z", targetObject.transform.localScale.z * (float)0.7F, "time", 0.5F));
		spray.SetActive(true);
		targetCamera.active=false;
		mainCamera.active=true;
		robotArm.gameObject.GetComponent<AnimationMgr>().playAni_Cream0();
		yield return new WaitForSeconds(1);
		// The offset is added to the cream's current world position, and the 0.4 s wait below lets
		// the move and rotation finish before reparenting.
		iTween.MoveTo(targetObject, iTween.Hash("x", targetObject.transform.position.x + (float)0.12F, "y", targetObject.transform.position.y + (float)0.095F, "time", 0.4F));
		iTween.RotateTo(targetObject, new Vector3(0, 0, 0), (float)0.4F);
		yield return new WaitForSeconds((float)0.4F);
		targetObject.gameObject.transform.parent=robotHand.gameObject.transform;
		yield return new WaitForSeconds((float)1.5F);
		GetComponent<AudioSource>().PlayOneShot(soundEffect01);
		SetEffectCake();
		setCakeDeco01();
		setCakeBread();
		yield return new WaitForSeconds((float)1.7F);
		targetObject.gameObject.transform.parent=baseParents.gameObject.transform;
		nextScene.SetActive(true);
		// This is the last step. Deactivating this object also stops any coroutine still running
		// on it.
		gameObject.active=false;
	}
	
	public virtual IEnumerator PickUpCream02(GameObject targetObject)
	{
		selectWhite.SetActive(true);
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x * (float)1.35F, "y", targetObject.transform.localScale.y * (float)1.35F, "z", targetObject.transform.localScale.z * (float)1.35F, "time", 0.5F));
		yield return new WaitForSeconds(4);
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x * (float)0.7F, "y", targetObject.transform.localScale.y * (float)0.7F, "z", targetObject.transform.localScale.z * (float)0.7F, "time", 0.5F));
		spray.SetActive(true);
		targetCamera.active=false;
		mainCamera.active=true;
		robotArm.gameObject.GetComponent<AnimationMgr>().playAni_Cream1();
		yield return new WaitForSeconds(1);
		iTween.MoveTo(targetObject, iTween.Hash("x", targetObject.transform.position.x + (float)0.13F, "y", targetObject.transform.position.y + (float)0.08F, "time", 0.4F));
		iTween.RotateTo(targetObject, new Vector3(0, 0, 0), (float)0.4F);
		yield return new WaitForSeconds((float)0.4F);
		targetObject.gameObject.transform.parent=robotHand.gameObject.transform;
		yield return new WaitForSeconds((float)1.5F);
		GetComponent<AudioSource>().PlayOneShot(soundEffect01);
		SetEffectCake();
		setCakeDeco02();
		setCakeBread();
		yield return new WaitForSeconds((float)2.1F);
		targetObject.gameObject.transform.parent=baseParents.gameObject.transform;
		// Unlike the pink sequence, this one tweens the cream back by an offset after it returns
		// to baseParents. The tween runs on the cream itself, not on this object.
		iTween.MoveTo(targetObject, iTween.Hash("x", targetObject.transform.position.x - (float)0.1F, "y", targetObject.transform.position.y - (float)0.08F, "time", 0.4F));
		nextScene.SetActive(true);
		gameObject.active=false;
	}
	
	public virtual IEnumerator PickUpCream03(GameObject targetObject)
	{
		selectBlack.SetActive(true);
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x * (float)1.35F, "y", targetObject.transform.localScale.y * (float)1.35F, "z", targetObject.transform.localScale.z * (float)1.35F, "time", 0.5F));
		yield return new WaitForSeconds(4);
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x * (float)0.7F, "y", targetObject.transform.localScale.y * (float)0.7F, "z", targetObject.transform.localScale.z * (float)0.7F, "time", 0.5F));
		spray.SetActive(true);
		targetCamera.active=false;
		mainCamera.active=true;
		robotArm.gameObject.GetComponent<AnimationMgr>().playAni_Cream2();
		yield return new WaitForSeconds(1.2F);
		iTween.MoveTo(targetObject, iTween.Hash("x", targetObject.transform.position.x + (float)0.135F, "y", targetObject.transform.position.y + (float)0.08F, "time", 0.4F));
		// This cream ends turned to 340 degrees about y instead of zero, and its arm animation
		// gets a longer 1.2 s lead-in.
		iTween.RotateTo(targetObject, new Vector3(0, 340, 0), (float)0.4F);
		yield return new WaitForSeconds((float)0.4F);
		targetObject.gameObject.transform.parent=robotHand.gameObject.transform;
		yield return new WaitForSeconds((float)1.5F);
		GetComponent<AudioSource>().PlayOneShot(soundEffect01);
		SetEffectCake();
		setCakeDeco03();
		setCakeBread();
		yield return new WaitForSeconds((float)2.1F);
		targetObject.gameObject.transform.parent=baseParents.gameObject.transform;
		iTween.MoveTo(targetObject, iTween.Hash("x", targetObject.transform.position.x - (float)0.135F, "y", targetObject.transform.position.y - (float)0.08F, "time", 0.4F));
		nextScene.SetActive(true);
		gameObject.active=false;
	}
	
	/// <summary>
	/// Turns on every entry of setActiveCream01. An empty array does nothing, and a null entry
	/// throws.
	/// </summary>
	public virtual void setCakeDeco01()
	{
		for (int i=0, j=setActiveCream01.Length; i < j; i++)
		{
			setActiveCream01[i].active=true;
		}
	}
	
	public virtual void setCakeDeco02()
	{
		for (int i=0, j=setActiveCream02.Length; i < j; i++)
		{
			setActiveCream02[i].active=true;
		}
	}
	
	public virtual void setCakeDeco03()
	{
		for (int i=0, j=setActiveCream03.Length; i < j; i++)
		{
			setActiveCream03[i].active=true;
		}
	}
	
	/// <summary>
	/// Hides every object in setDeactiveBread. It is called by all three sequences right after the
	/// cream decoration is shown.
	/// </summary>
	public virtual void setCakeBread()
	{
		for (int i=0, j=setDeactiveBread.Length; i < j; i++)
		{
			setDeactiveBread[i].active=false;
		}
	}
	
	public virtual void EnableTouch()
	{
		Debug.Log("======EnableTouch()=======");
		isTouch=true;
	}
	
	public virtual void DisableTouch()
	{
		Debug.Log("======DisableTouch()=======");
		isTouch=false;
	}
	
	/// <summary>
	/// FixedUpdate reads this flag, so clicks are only handled while it is true.
	/// </summary>
	public virtual bool getIsTouch()
	{
		return isTouch;
	}
	
	public virtual void SetEffectCake()
	{
		// The effect is placed at whatever cake miniGameMgr reports as selected at the moment of
		// the call.
		GameObject target=((miniGameMgr)gameMgr.GetComponent(typeof(miniGameMgr))).GetSelectedCakeObject();
		GameObject inst= UnityEngine.Object.Instantiate(effect_Cake, target.gameObject.transform.position, Quaternion.identity);
		Vector3 position=inst.gameObject.transform.position;
		// Moves the effect 0.1 units toward negative z, for example from z 0.5 to 0.4, so it sits
		// in front of the cake along z.
		position.z=position.z - (float)0.1F;
		inst.gameObject.transform.position=position;
		inst.SetActive(true);
		// The instance is activated in case the effect_Cake source object is inactive, and
		// destroyed after 2 seconds so repeated calls don't pile up copies.
		UnityEngine.Object.Destroy(inst, 2);
	}
}
