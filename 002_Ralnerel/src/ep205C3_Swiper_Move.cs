using UnityEngine;
using System.Collections;

public class ep205C3_Swiper_Move : MonoBehaviour
{
    public GameObject swiper;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    void Move(float distance)
    {
		// Moves the swiper left by distance from wherever it is now. Each call starts a new tween.
		Hashtable hash = iTween.Hash("x", swiper.transform.position.x - distance);
		iTween.MoveTo(swiper, hash);
    }
}
