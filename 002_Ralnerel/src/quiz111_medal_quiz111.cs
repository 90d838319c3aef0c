/*
 * When enabled, the medal plays its sound by activating the sound object and bounces to a scale of
 * 0.015 on every axis over 0.2 s.
 */
using UnityEngine;

public class quiz111_medal_quiz111 : MonoBehaviour
{
    public GameObject effSound;
	
	void Start ()
	{
	}

	void Update ()
	{
	}

	void OnEnable ()
	{
		effSound.SetActive(true);
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", 0.015f, "y", 0.015f, "z", 0.015f, "time", 0.2, "delay", 0, "easetype", "bounceOut"));
	}
}
