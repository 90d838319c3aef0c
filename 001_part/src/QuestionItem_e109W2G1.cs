/*
 * A question item that can switch on its own dialog object.
 */
using UnityEngine;

[System.Serializable]
public class QuestionItem_e109W2G1 : ItemBase_e109W2G1 {

	public GameObject dialog;
	
	public override void Start () {}
	
	public override void Update () {}
	
	public virtual void PlayDialog () {
		dialog.SetActive(true);
	}
}
