using UnityEngine;

/// <summary>
/// One tree: touch passes between the tree's collider and the colliders of its active berries.
/// </summary>
public class EP213_C1_Game02_Tree : MonoBehaviour {

	public GameObject TreeObj;				// 터치할 나무
	public GameObject[] Berrys;				// 나무에 저장된 열매들
	public bool isClear;					// 나무 클리어 확인
	public GameObject Eff_Touch; 			// 나무 클릭 이펙트
	
	void Start () {

	}
	 
	// 마법의 블루베리게임 시작.
	public void StartBlueBerryGame()
	{
		// Once the tree is cleared, starting the game on it does nothing.
		if(!isClear)
		{
			if(Eff_Touch != null)
			{
				Eff_Touch.SetActive(false);
			}

			// 나무 터치 불가능.
			TreeObj.collider.enabled = false;
			
			// 나무에 있는 열매 터치가능 상태로.
			foreach(GameObject Berry in Berrys)
			{
				// Inactive berries are skipped and keep whatever collider state they had.
				if(Berry.activeSelf)
				{
					Berry.collider.enabled = true;
					// DontRequireReceiver lets berries without a TouchAble handler pass silently.
					Berry.SendMessage("TouchAble", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	// 나무의 모든 열매가 클리어 되었을때
	public void TreeClear()
	{
		// 해당 나무 클리어
		isClear = true;

		// 해당 나무 블루베리 터치 불가능
		foreach(GameObject Berry in Berrys)
		{
			if(Berry.activeSelf)
			{
				Berry.collider.enabled = false;
				Berry.SendMessage("TouchDisable", SendMessageOptions.DontRequireReceiver);
			}
		}

		TreeObj.collider.enabled = false;
		if(Eff_Touch != null)
		{
			Eff_Touch.SetActive(false);
		}
	}
	
	// 나무 터치 불가능. (나무 클릭중 나무를 선택했을경우)
	public void DisableTree()
	{
		if(Eff_Touch != null)
		{
			Eff_Touch.SetActive(false);
		}

		TreeObj.collider.enabled = false;
		
		// 해당 나무 블루베리 터치 불가능
		foreach(GameObject Berry in Berrys)
		{
			if(Berry.activeSelf)
			{
				Berry.collider.enabled = false;
				Berry.SendMessage("TouchDisable", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	// 나무 터치 가능. (다른 나무를 선택했을경우)
	public void EnableTree()
	{
		// A cleared tree is never re-enabled.
		if(!isClear)
		{
			if(Eff_Touch != null)
			{
				Eff_Touch.SetActive(true);
			}

			TreeObj.collider.enabled = true;

			// 나무가 클리어되지 않았으면
			// 해당 나무 블루베리 터치 가능
			foreach(GameObject Berry in Berrys)
			{
				if(Berry.activeSelf)
				{
					Berry.collider.enabled = true;
				}
			}
		}
	}
}
