/*
 * Each frame it checks for a left click, casts a ray from targetCamera up to 100 units, and
 * switches on one of four actionObject entries chosen by the name of the object hit; the other
 * public methods start the tree drop animations and show or hide the touch effect.
 */
using UnityEngine;

public class controller_208C0 : MonoBehaviour {
	
	public GameObject bananaTree, acornTree, touchEffectTree;
	public Camera targetCamera;
	public GameObject[] actionObject;
	
	RaycastHit hit;
	
	GameObject hitGameObject;
	
	// Use this for initialization
	void Start()
	{
	}
	
	void Update()
	{
		TouchListener();
	}
	
	// active Animations
	public void AniBananaTree()
	{
		bananaTree.gameObject.GetComponent<Animator>().SetBool("playDrop", true);
	}
	
	public void AniAcornTree()
	{
		acornTree.gameObject.GetComponent<Animator>().SetBool("playDrop", true);
	}
	
	public void DisableTouchEffect()
	{
		touchEffectTree.SetActive(false);
	}
	
	public void EnableTouchEffect()
	{
		touchEffectTree.SetActive(true);
	}
	
	public void TouchListener()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray, out hit, 100))
			{
				hitGameObject = hit.transform.gameObject;
				
				// Names map to fixed indices 0 to 3 (acorn, apple, banana, basic), so actionObject
				// needs at least four entries; a hit on any other name does nothing.
				switch( hitGameObject.name )
				{
					case "Touch_acorn":
						Debug.Log("Touch_acorn");
						actionObject[0].SetActive(true);
						break;
					
					case "Touch_apple":
						Debug.Log("Touch_apple");
						actionObject[1].SetActive(true);
						break;
					
					case "Touch_banana":
						Debug.Log("Touch_banana");
						actionObject[2].SetActive(true);
						break;
					
					case "Touch_basic":
						Debug.Log("Touch_basic");
						actionObject[3].SetActive(true);
						break;
				}
			}
		}
	}
}
