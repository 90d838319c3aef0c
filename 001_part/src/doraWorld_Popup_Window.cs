/*
 * Animates a popup in and out. Opening blocks map touches and grows the popup to full size at the
 * origin. Closing shrinks it back toward the position last given by Set_Position and clears its
 * listed items when the move ends.
 */
using UnityEngine;

[System.Serializable]
public class doraWorld_Popup_Window : MonoBehaviour {
	
	public GameObject game_controller;
	public GameObject touch_controller;
	public GameObject windows_background;		
	
	public GameObject itemPerant;
	public UIPanel dragPanel;
	
	Vector3 default_position;

	public virtual void  Start (){
		// This runs at Start, so a Set_Position received earlier is overwritten with zero.
		default_position = new Vector3 (0, 0, 0);
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  Set_Position ( Vector3 vPos  ){
		default_position = vPos;		
	}

	public virtual void  OpenWindows (){
		touch_controller.SendMessage("DisableTouch");
		windows_background.SetActive(true);
		
		iTween.MoveTo (gameObject, new Vector3 (0, 0, 0), 1.0f);
		iTween.ScaleTo (gameObject, new Vector3 (1, 1, 1), 1.0f);
	}
	
	public virtual void  CloseWindows (){
                iTween.MoveTo(gameObject, iTween.Hash("position", default_position,"time",1.0f,"easetype",iTween.EaseType.linear,"oncomplete","DestroyItems","oncompletetarget",gameObject));
		iTween.ScaleTo (gameObject, new Vector3 (0, 0, 0), 1.0f);
		// Touch comes back at once, before the one-second close tween ends.
		touch_controller.SendMessage("EnableTouch");
		windows_background.SetActive(false);
	}
	
	public virtual void  DestroyItems (){
		dragPanel.clipRange = new Vector4 (0, -50, 12000, 700);
		dragPanel.gameObject.transform.localPosition = new Vector3 (0, 0, 0);
		foreach(Transform iter in itemPerant.transform){
		  // Keeps the child named Items and destroys every other child of itemPerant.
		  if(iter.name != "Items") {
		    Destroy(iter.gameObject);
		  }
		}
	}
	
	public virtual void  Main (){}
}
