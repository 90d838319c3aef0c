/*
 * A board cell that records whether its answer was found, shows its star half a second after
 * success, holds a check mark used while vetting a question set, and can pulse its scale until it
 * is stopped.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CellItem_e109W2G1 : ItemBase_e109W2G1 {

	public GameObject star;
	public Transform guideHand;
	public string owner;
	
	private bool isSuccess;
	private bool check;
	
	public override void Start () {}
	
	public override void Update () {}
	
	public virtual IEnumerator SuccessAction () {
		// The flag is set before the wait, so a line check made straight after this call already
		// counts the cell while its star is still hidden.
		isSuccess = true;
		if(guideHand != null)
			guideHand.gameObject.SetActive(false);
		yield return new WaitForSeconds (0.5f);
		star.SetActive(true);
	}
	
	public virtual bool GetSuccessBoolean () {
		return isSuccess;
	}
	
	public virtual void SetCheckBoolean (bool  b) {
		check = b;
	}
	
	public virtual void SetGuideHand (Transform t) {
		guideHand = t;
	}
	
	public virtual bool GetCheckBoolean () {
		return check;
	}
	
	public virtual System.String GetOwner () {
		return owner;
	}
	
	public virtual void UpDownScale () {
		float r = Random.Range(0.25f, 0.3f);
		// A pingPong loop grows by 1.1 and shrinks back, and the random period of 0.25 to 0.3 s
		// keeps the cells of one line from pulsing in step.
		iTween.ScaleBy(gameObject, iTween.Hash("amount", new Vector3(1.1f, 1.1f, 1.1f), "time", r, "looptype", "pingPong"));
	}
	
	public virtual void UpDownScaleStop () {
		iTween.Stop(gameObject);
		// Scale comes back from the assigned slot transform, so that slot's scale is what the cell
		// rests at.
		gameObject.transform.localScale = baseTransform.localScale;
	}
}
