using System;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


/// <summary>
/// Runs the three-fruit topping step. Each fruit can be picked once, and while one pick is playing
/// the other fruits cannot be tapped.
/// </summary>
[Serializable]
public class Select04_Scene_Script : MonoBehaviour
{
	public GameObject gameMgr;
	public Camera targetCamera;
	public GameObject mainCamera;
	
	
	public GameObject nowCutScene;
	
	public GameObject		robotArm;
	public GameObject 	robotHand;
	
	
	public GameObject 	baseParents;//로봇아이 손 끝에 있는 베이스 위치 

	public GameObject 	fruit01;//선택할 수 있는 과일01
	public GameObject 	fruit02;//선택할 수 있는 과일02
	public GameObject 	fruit03;//선택할 수 있는 과일03
	
	public GameObject 	FruitInADish01;//선택된 과일01 이 안보이게!
	public GameObject 	FruitInADish02;//선택된 과일02 이 안보이게!
	public GameObject 	FruitInADish03;//선택된 과일03 이 안보이게!
	
	public GameObject[] setActiveFruit01;//케익의 데코 켜주는 오브젝트01
	public GameObject[] setActiveFruit02;//케익의 데코 켜주는 오브젝트02
	public GameObject[] setActiveFruit03;//케익의 데코 켜주는 오브젝트03
	
	public GameObject[] makeCakeObject;
	
	public bool		selectedKiwi;
	public bool		selectedOrange;
	public bool		selectedStrawberry;
	
	public GameObject effect_Cake;
	
	public GameObject nextScene;
	public GameObject miniGameObject;
	
	public GameObject[] setCakePosition;
	
	public GameObject selectKiwi;
	public GameObject selectOrange;
	public GameObject selectStrawberry;
	public GameObject endSelectCake;
	
	
	/// <summary>
	/// Starts false, so taps do nothing until EnableTouch is called.
	/// </summary>
	private bool		isTouch;
	private bool		isTapPending;
	private Vector3		tapPosition;
	
	///////////
	public GameObject dish;//이펙트 나올 오브젝트
	
	
	public virtual void Start ()
	{
		selectedKiwi = false;
    	selectedOrange = false;
    	selectedStrawberry = false;
	}
	
	// Taps are read every frame and kept until the next physics step handles them.
	void Update ()
	{
		if (Input.GetMouseButtonDown (0) && Time.timeScale != 0)
		{
			isTapPending = true;
			tapPosition = Input.mousePosition;
		}
	}
	
	public virtual void FixedUpdate ()
	{
		RaycastHit hit = new RaycastHit();
		GameObject targetObject = null;
		bool tapped = isTapPending;
		isTapPending = false;
		Ray ray1  = targetCamera.ScreenPointToRay (tapPosition);
		
		if (tapped && getIsTouch ())
		{					
			if (Physics.Raycast (ray1, out hit, 20.0f))
			{
				// While the game is paused (timeScale 0), a hit is ignored even though the raycast
				// found a fruit.
				if (Time.timeScale == 0)
					return;
				
				targetObject = hit.transform.gameObject;
				string targetObjectName = targetObject.name;
					
				if (targetObjectName == "kiwi") 
				{
					// The flag is set before the coroutine starts, so a second tap on the same
					// fruit never starts its sequence again.
					if(!selectedKiwi)
					{
						selectedKiwi = true;
				        // Blocks taps on the other fruits while this pick plays; nothing in this
				        // method turns touch back on.
				        DisableTouch();
						StartCoroutine(PickUpFruit01(fruit01));		        
					}
				}
							
				if (targetObjectName == "orange") 
				{
					if(!selectedOrange)
					{
						selectedOrange = true;
						DisableTouch();
						StartCoroutine(PickUpFruit02(fruit02));		        
					}				        
				}
				
				if (targetObjectName == "strawberry") 
				{
					if(!selectedStrawberry)
					{
						selectedStrawberry = true;
						DisableTouch();
						StartCoroutine(PickUpFruit03(fruit03));		        
					}				        
				}
			}
		}
	}
		
	public virtual IEnumerator PickUpFruit01(GameObject targetObject)
	{
		selectKiwi.SetActive(true);//과일을 어떤시점에 들어올리는하는데 

		//고른 과일을 양옆으로 커지게 해서 약간 손에 들어오는 느낌~
		
		iTween.ScaleTo(targetObject, iTween.Hash(
		"x", targetObject.transform.localScale.x*1.35f, 
		"y", targetObject.transform.localScale.y*1.35f,
		"z", targetObject.transform.localScale.z*1.35f,
		"time", 0.5f)); 

		
		// The 0.5 s grow tween has finished by now, so the next tween reads the enlarged scale.
		yield return new WaitForSeconds(2);
		

		// This shrink works from the enlarged scale: 1.0 becomes 1.35, then 1.35 × 0.7 = 0.945, a
		// little under the starting size.
		iTween.ScaleTo(targetObject, iTween.Hash(
		"x", targetObject.transform.localScale.x*0.7f, 
		"y", targetObject.transform.localScale.y*0.7f,
		"z", targetObject.transform.localScale.z*0.7f,
		"time", 0.5f));//과일을 줄여서 원래 크기~!
				

		//로봇팔 애니 
		//-------------
		//카메라 시점 달라짐
		targetCamera.active = false;		
       	mainCamera.active = true;	

		robotArm.gameObject.GetComponent<AnimationMgr>().playAni_Topping0();
		yield return new WaitForSeconds(1);
		iTween.MoveTo(targetObject, iTween.Hash("x", targetObject.transform.position.x + 0.14f, "y", targetObject.transform.position.y + 0.095f, "time", 0.4f)); 
		iTween.RotateTo(targetObject, new Vector3(0,0,0),0.4f);
		//----------------
		
		yield return new WaitForSeconds(0.4f); //로바아이의 손에 과일이 있는 시점을 좀더 디테일하게 나오게 하려고 설정 
		
		// The fruit is parented to the hand only after the 0.4 s move has ended, so it follows the
		// arm animation from its new spot.
		targetObject.gameObject.transform.parent = robotHand.gameObject.transform;		
		
		yield return new WaitForSeconds(1.5f); //로바아이의 손에 과일이 있는 시점을 좀더 디테일하게 나오게 하려고 설정 


		//여기서 이펙트나오는 부분 추가
		SetEffectCake();

		
		setCakeDeco01();//케이크에 과일이 나타남!	
		setDish01();//접시 위에 있는 과일은 없어짐! 선택된 과일이 어디로 출현했나 착각하지 않게~!!


		yield return new WaitForSeconds(1.7f);//로바아이의 손에 과일이 있는 시점을 좀더 디테일하게 나오게 하려고 설정 
		iTween.MoveTo(targetObject, iTween.Hash("x", targetObject.transform.position.x - 0.1f, "y", targetObject.transform.position.y - 0.095f, "time", 0.4f));
		iTween.RotateTo(targetObject, new Vector3(0,0,0),0.4f);

		
		// The fruit goes back under baseParents while its 0.4 s move back is still running.
		targetObject.gameObject.transform.parent = baseParents.gameObject.transform;		
		
		// endSelectCake appears only when this was the last of the three fruits.
		if (selectedKiwi && selectedOrange && selectedStrawberry)
		{
			endSelectCake.SetActive(true);
		}
		
		yield return new WaitForSeconds(1);
		// This decides between finishing the step and letting the player pick the next fruit.
		isEndingScene();
	}
			
	public virtual IEnumerator PickUpFruit02(GameObject targetObject)
	{
		selectOrange.SetActive(true);//과일을 어떤시점에 들어올리는하는데 

		//고른 과일을 양옆으로 커지게 해서 약간 손에 들어오는 느낌~
		
		iTween.ScaleTo(targetObject, iTween.Hash(
		"x", targetObject.transform.localScale.x*1.35f, 
		"y", targetObject.transform.localScale.y*1.35f,
		"z", targetObject.transform.localScale.z*1.35f,
		"time", 0.5f)); 

		
		yield return new WaitForSeconds(2);
		

		iTween.ScaleTo(targetObject, iTween.Hash(
		"x", targetObject.transform.localScale.x*0.7f, 
		"y", targetObject.transform.localScale.y*0.7f,
		"z", targetObject.transform.localScale.z*0.7f,
		"time", 0.5f));//과일을 줄여서 원래 크기~!
				

		//로봇팔 애니 
		//-------------
			targetCamera.active = false;	
       	mainCamera.active = true;
				
		robotArm.gameObject.GetComponent<AnimationMgr>().playAni_Topping1();
		
		
		yield return new WaitForSeconds(1);
		iTween.MoveTo(targetObject, iTween.Hash("x", targetObject.transform.position.x + 0.13f, "y", targetObject.transform.position.y + 0.08f, "time", 0.4f)); 
		iTween.RotateTo(targetObject, new Vector3(0,0,0),0.4f);
		//----------------
		
		yield return new WaitForSeconds(0.4f); //로바아이의 손에 과일이 있는 시점을 좀더 디테일하게 나오게 하려고 설정 
		
		targetObject.gameObject.transform.parent = robotHand.gameObject.transform;		
		
		yield return new WaitForSeconds(1.5f); //로바아이의 손에 과일이 있는 시점을 좀더 디테일하게 나오게 하려고 설정 


		//여기서 이펙트나오는 부분 추가
		SetEffectCake();
		
		setCakeDeco02();//케이크에 과일이 나타남!	
		setDish02();//접시 위에 있는 과일은 없어짐! 선택된 과일이 어디로 출현했나 착각하지 않게~!!


		yield return new WaitForSeconds(1.9f);//로바아이의 손에 과일이 있는 시점을 좀더 디테일하게 나오게 하려고 설정 
		// Unlike the kiwi, this fruit is reparented before its move back starts.
		targetObject.gameObject.transform.parent = baseParents.gameObject.transform;
		iTween.MoveTo(targetObject, iTween.Hash("x", targetObject.transform.position.x - 0.1f, "y", targetObject.transform.position.y - 0.08f, "time", 0.4f));
		
		if (selectedKiwi && selectedOrange && selectedStrawberry)
		{
			endSelectCake.SetActive(true);
		}
		
		yield return new WaitForSeconds(1);
		isEndingScene();
	}
		
	public virtual IEnumerator PickUpFruit03(GameObject targetObject)
	{
		selectStrawberry.SetActive(true);//과일을 어떤시점에 들어올리는하는데 

		//고른 과일을 양옆으로 커지게 해서 약간 손에 들어오는 느낌~
		
		iTween.ScaleTo(targetObject, iTween.Hash(
		"x", targetObject.transform.localScale.x*1.35f, 
		"y", targetObject.transform.localScale.y*1.35f,
		"z", targetObject.transform.localScale.z*1.35f,
		"time", 0.5f)); 

		
		yield return new WaitForSeconds(2);
		

		iTween.ScaleTo(targetObject, iTween.Hash(
		"x", targetObject.transform.localScale.x*0.7f, 
		"y", targetObject.transform.localScale.y*0.7f,
		"z", targetObject.transform.localScale.z*0.7f,
		"time", 0.5f));//과일을 줄여서 원래 크기~!
				

		//로봇팔 애니 
		//-------------
			targetCamera.active = false;	
       	mainCamera.active = true;
		
		robotArm.gameObject.GetComponent<AnimationMgr>().playAni_Topping2();
		
		yield return new WaitForSeconds(1.6f);
		iTween.MoveTo(targetObject, iTween.Hash("x", targetObject.transform.position.x + 0.135f, "y", targetObject.transform.position.y + 0.08f, "time", 0.4f)); 
		// The strawberry ends at 340 degrees around Y, where the other fruits end at zero
		// rotation.
		iTween.RotateTo(targetObject, new Vector3(0,340,0),0.4f);
		//----------------
		
		yield return new WaitForSeconds(0.4f); //로바아이의 손에 과일이 있는 시점을 좀더 디테일하게 나오게 하려고 설정 
		
		targetObject.gameObject.transform.parent = robotHand.gameObject.transform;		
		
		yield return new WaitForSeconds(1.5f); //로바아이의 손에 과일이 있는 시점을 좀더 디테일하게 나오게 하려고 설정 


		//여기서 이펙트나오는 부분 추가
		SetEffectCake();
		
		setCakeDeco03();//케이크에 과일이 나타남!	
		setDish03();//접시 위에 있는 과일은 없어짐! 선택된 과일이 어디로 출현했나 착각하지 않게~!!


		yield return new WaitForSeconds(1.9f);//로바아이의 손에 과일이 있는 시점을 좀더 디테일하게 나오게 하려고 설정 
		targetObject.gameObject.transform.parent = baseParents.gameObject.transform;
		iTween.MoveTo(targetObject, iTween.Hash("x", targetObject.transform.position.x - 0.135f, "y", targetObject.transform.position.y - 0.08f, "time", 0.4f));
		
		if (selectedKiwi && selectedOrange && selectedStrawberry)
		{
			endSelectCake.SetActive(true);
		}
		
		yield return new WaitForSeconds(1);
		isEndingScene();
	}
		
	public virtual void setCakeDeco01()
	{	
		foreach (GameObject ui in setActiveFruit01)
			ui.active = true;
	}
	
	public virtual void setDish01()
	{
		FruitInADish01.active = false;
	}
	
	public virtual void setCakeDeco02()
	{	
		foreach (GameObject ui in setActiveFruit02)
			ui.active = true;
	}
	
	public virtual void setDish02()
	{
		FruitInADish02.active = false;
	}
	
	public virtual void setCakeDeco03()
	{	
		foreach (GameObject ui in setActiveFruit03)
			ui.active = true;
	}
	
	public virtual void setDish03()
	{
		FruitInADish03.active = false;
	}	
	
	public virtual void EnableTouch()//따로 함수를 호출해서 true/false 시켜주기
	{
		Debug.Log("======EnableTouch()=======");
		isTouch = true;
	}
	
	public virtual void DisableTouch()
	{
		Debug.Log("======DisableTouch()=======");
		isTouch = false;
	}
	
	public virtual bool getIsTouch()
	{
		return isTouch;
	}
	
	/// <summary>
	/// When all three fruits are chosen, this shows the dish and the next scene and saves step 4.
	/// Otherwise it turns nowCutScene back on so another fruit can be chosen.
	/// </summary>
	public virtual void isEndingScene()//과일 3개가 다 채워져 있질 않다면 UI창은 꺼지지 않음! 완성하지 않으면 다음 단계로 넘어갈 수 없다
								//과일을 3개 다 채워주면 UI창이 꺼지고, 다음 씬으로 넘어가도 됨~!
	{
		if(selectedKiwi && selectedOrange && selectedStrawberry)
		{
			dish.SetActive(true);
			nextScene.SetActive(true);
			// The 4 saved here is the value ep107C1_DATA.Awake checks for; anything lower makes it
			// delete the saved cake.
			PlayerPrefs.SetInt("ep107DATA_MadeCakeStep", 4);
		}
		else
		{
			nowCutScene.SetActive(true);
		}
	}
	
	public virtual void SetEffectCake()
	{
		// This needs a miniGameMgr on gameMgr whose selected cake has already been set. A null
		// cake would throw here.
		var tmpCake = ((miniGameMgr)gameMgr.GetComponent(typeof(miniGameMgr))).GetSelectedCakeObject();
		
		GameObject tmpCake_InstantiateEffect = Instantiate(effect_Cake, tmpCake.gameObject.transform.position, Quaternion.identity);
		float z;
		Vector3 effectPosition = tmpCake_InstantiateEffect.gameObject.transform.position;
	        // The effect is moved 0.1 toward negative z from the cake, so a cake at z 0.5 gets the
	        // effect at z 0.4.
	        effectPosition.z = z = tmpCake_InstantiateEffect.gameObject.transform.position.z - 0.1f;
	        Vector3 newPosition;
	        tmpCake_InstantiateEffect.gameObject.transform.position = newPosition = effectPosition;
		tmpCake_InstantiateEffect.SetActive(true);
		// Each copy is destroyed after 2 seconds, so the three picks do not leave effects behind.
		Destroy(tmpCake_InstantiateEffect, 2);
	}
	
	public virtual void Main ()
	{
	}
}
