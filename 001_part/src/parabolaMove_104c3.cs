/*
 * Lobs parentObject to a slot in one of two position sets. After delayTime, iTween raises and
 * lowers core along rotationAxis while parentObject moves linearly to the slot. When that move
 * completes, this object is deactivated through disappear. berryTypeChange switches from the heart
 * slots to the smile slots.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class parabolaMove_104c3 : MonoBehaviour {
	
	int cnt;
	
	public GameObject parentObject;
	
	public GameObject core;
	
	public float lobHeight = 1;
	
	public float lobTime = 0.7f;
	
	/// <summary>
	/// This value is used as an iTween hash key, so it names a single axis.
	/// </summary>
	public string rotationAxis = "y";
	
	public float delayTime;
	
	public GameObject[] berrysPosHeart;
	
	public GameObject[] berrysPosSmile;
	
	public bool berryType = true;
	
	
	
	/// <summary>
	/// The cnt parameter hides the field and must be a valid index into the chosen slot array.
	/// </summary>
	public IEnumerator ActionStart (int cnt)
	{
		yield return new WaitForSeconds(delayTime);
		// For example, with lobTime 0.7, core eases up for 0.35 s and then eases down over the
		// next 0.35 s, so the net offset is zero and the path forms an arc.
		iTween.MoveBy(core, iTween.Hash(rotationAxis,lobHeight,"time",lobTime/2,"easeType",iTween.EaseType.easeOutQuad));
		iTween.MoveBy(core, iTween.Hash(rotationAxis, -lobHeight,"time",lobTime/2,"delay", lobTime/2,"easeType",iTween.EaseType.easeInCubic));
		if(berryType == true)
		{
			// oncompletetarget routes the callback to this object's disappear.
			iTween.MoveTo(parentObject, iTween.Hash("position", berrysPosHeart[cnt].transform.position, "time", lobTime, "easeType", iTween.EaseType.linear, "oncomplete", "disappear", "oncompletetarget", gameObject));
		}
		else
		{
			iTween.MoveTo(parentObject, iTween.Hash("position", berrysPosSmile[cnt].transform.position, "time", lobTime, "easeType", iTween.EaseType.linear, "oncomplete", "disappear", "oncompletetarget", gameObject));
		}
	}
	
	public void berryTypeChange ()
	{
		berryType = false;
	}
	
	public void disappear ()
	{
		gameObject.SetActive(false);
	}
}
