/*
 * Shuffles the children of giftObjects onto the positions in arrGiftPosition at Start, moving a
 * randomly drawn child to each slot in order.
 */
using UnityEngine;
using UnityScript.Lang;
public class s201C1_Setup : MonoBehaviour {


	public GameObject[] arrGiftPosition; 
	
	public GameObject giftObjects;
	
	
	public Array arrGiftObjects = new Array();
	// Use this for initialization
	public virtual void Start ()
		{
		
		setPosition();
		
		}
	
	// Update is called once per frame
	public virtual void Update () {	
		
	}
	
	public virtual void setPosition() {
		foreach(Transform a in giftObjects.transform) {
			arrGiftObjects.Push(a.gameObject);
		}
		 
		// Runs until every child is placed, so arrGiftPosition needs at least as many entries as
		// there are children.
		for(int i = 0; arrGiftObjects.length > 0; i++)
		{
			int intSelect = UnityEngine.Random.Range(0,arrGiftObjects.length);
			
			GameObject obj = (GameObject)arrGiftObjects[intSelect];
			
			obj.gameObject.transform.position = arrGiftPosition[i].gameObject.transform.position;
			
			arrGiftObjects.RemoveAt(intSelect);
		}
	
	}
}
