/*
 * A meteorite whose Start sets world gravity along negative x with a strength of speed. Passing
 * GoodZone without having hit the rocket shows a success dialog, colliding with Big_rocket_001
 * shows a fail dialog and shakes the rocket, and reaching DistroySpacePlanetZone destroys it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Meteorite_223C3 : MonoBehaviour
{
	public float speed = 20;
	public bool collisionRocket;
	public GameObject rocket;
	public GameController_223C3 GameController;
	public GameObject dodgeSound;
	bool playDodgeSound;

	public virtual void Start()
	{
		float gravity = -1 * speed;
		Physics.gravity = new Vector3(gravity, 0, 0);
	}

	public virtual void Update()
	{
		DodgeEffectSound();
	}

	public virtual void  OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "GoodZone")
		{
			if (!collisionRocket)
			{
				GameController.PlaySuccessDialog();
			}
		}
		else if (other.gameObject.name == "DistroySpacePlanetZone")
		{
			Destroy(gameObject);
		}
	}

	public virtual void  OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.name == "Big_rocket_001")
		{
			collisionRocket = true;
			GameController.PlayFailDialog();
			GameController.ShakeRocket();
		}
	}

	public virtual void  DodgeEffectSound()
	{
		if (!collisionRocket)
		{
			if (!playDodgeSound)
			{
				// The dodge sound plays at most once, for a meteorite that has not hit the rocket,
				// once it is at x -40 or less and within 15 units of the rocket.
				if (transform.position.x <= -40)
				{
					if (Vector3.Distance(transform.position, rocket.transform.position) < 15)
					{
						dodgeSound.SetActive(true);
						playDodgeSound = true;
					}
				}
			}
		}
	}

	public virtual void  Main()
	{
	}
}
