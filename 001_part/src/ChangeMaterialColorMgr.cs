/*
 * Colors a material on the object named trolls_dress_002 with the current pen color each time a
 * success arrives through ActionStart(int). Every third success also moves the pen to its next
 * color after a delay. The success count decides which effects play, and the TimeCheck coroutine
 * calls ActionPlay once delayTime has passed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChangeMaterialColorMgr : MonoBehaviour
{
	public GameObject obj_Target;
	public GameObject[] penUIItem;
	public GameObject penChangeItem;
	public GameObject successActionItem;
	
	/// <summary>
	/// The default of -1 is outside the materials range, so ChangeColor plays the effects but
	/// paints nothing.
	/// </summary>
	public int index_ChangeMaterial = -1;
	public float delayTime;
	
	private int successCount;
	
	private PenColorSingleton penColorMgr;
	
	public virtual void Awake () 
	{
		penColorMgr = PenColorSingleton.GetInstance();
	}
	
	public virtual void ActionStart (int index) {
		successCount = index;
		
		ChangeColor();
		
		// Restarting the coroutine cancels a pending delay, so only the latest success leads to
		// ActionPlay.
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void ChangeColor()
	{
		// 효과 표시
		if( successCount % 3 == 2 ) successActionItem.BroadcastMessage( "ActionStart", SendMessageOptions.DontRequireReceiver );
		
		// With counts 1 to 6, the success effect plays at 2 and 5 and the pen change effect plays
		// at 3 and 6.
		if( successCount > 1 && successCount % 3 == 0 ) penChangeItem.BroadcastMessage( "ActionStart", SendMessageOptions.DontRequireReceiver );
		
		GameObject TrollRendererPants = GameObject.Find("trolls_dress_002");
		
		if( index_ChangeMaterial < 0 || index_ChangeMaterial >= TrollRendererPants.renderer.materials.Length )  return;

		// The paint uses the color the pen has now. The pen for count 3 is changed later by
		// ActionPlay, so count 4 gets the next color.
		TrollRendererPants.renderer.materials[index_ChangeMaterial].color = penColorMgr.GetColor();
	}
	
	public virtual void ActionPlay()
	{
		if( successCount > 1 && successCount % 3 == 0 ) {	
			penColorMgr.ChangeColor();
		}
	}
	
	public virtual IEnumerator TimeCheck()
	{
		yield return new WaitForSeconds(delayTime);
		
		ActionPlay();
		
		yield return null;
	}
}
