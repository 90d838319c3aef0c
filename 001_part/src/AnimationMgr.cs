/*
 * Plays clips on this GameObject's legacy Animation component, one public method per clip with no
 * arguments: cake, cream, syrup and topping, three clips each.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationMgr : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void playAni_Cake0() {
		animation.Play("cake_001");
	}
	public void playAni_Cake1() {
		animation.Play("cake_002");
	}
	public void playAni_Cake2() {
		animation.Play("cake_003");
	}
	
	public void playAni_Cream0() {
		animation.Play("cream_001");
	}
	public void playAni_Cream1() {
		animation.Play("cream_002");
	}
	public void playAni_Cream2() {
		animation.Play("cream_003");
	}
	
	/// <summary>
	/// These clips are named with the syrub_ prefix rather than the Syrup of the method names. Play
	/// looks a clip up by its exact name, so each string must match a clip on the Animation
	/// component.
	/// </summary>
	public void playAni_Syrup0() {
		animation.Play("syrub_001");
	}
	public void playAni_Syrup1() {
		animation.Play("syrub_002");
	}
	public void playAni_Syrup2() {
		animation.Play("syrub_003");
	}
	
	public void playAni_Topping0() {
		animation.Play("topping_001");
	}
	public void playAni_Topping1() {
		animation.Play("topping_002");
	}
	public void playAni_Topping2() {
		animation.Play("topping_003");
	}
	
}
