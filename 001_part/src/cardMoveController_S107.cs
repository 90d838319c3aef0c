/*
 * SetBool arms the card. When armed, MoveCard waits 1 s, plays the optional sound, tweens up to
 * yUpPos over 2.5 s and deactivates touchMgr. Unarmed, it ends at once.
 */
using UnityEngine;
using System.Collections;

public class cardMoveController_S107 : MonoBehaviour 
{
	public bool cardState = false;
	public AudioClip moveSE;
	public GameObject touchMgr;
	public float yUpPos = 2.0f;
	
	public virtual void SetBool()
	{
		cardState = true;
	}
	
	public virtual IEnumerator MoveCard()
	{		
		if (cardState){
			yield return new WaitForSeconds (1.0f);
			
			if (moveSE) {
				AudioSource.PlayClipAtPoint(moveSE, Vector3.zero);
			}

			iTween.MoveTo (this.gameObject, iTween.Hash ("y", yUpPos, "easeType", iTween.EaseType.easeOutQuad, "delay", 0, "time", 2.5f));
			
			touchMgr.SetActive(false);
		}
	}

	public virtual void Main() {}
}
