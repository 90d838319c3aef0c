/*
 * A breakable rock that takes two or three taps. Each tap shows a random dialog, spawns a dust
 * effect and restarts the wait message. The last tap reports to the controller, turns on the break
 * sound and blast effect, then destroys the rock.
 */
using UnityEngine;

[System.Serializable]
public class BananaRock_227C3G2 : MonoBehaviour 
{
	public GameController_227C3G2 GameController;
	public WaitingMessage waitMessage;
	public GameObject stonbombEffect;
	public GameObject dustEffect;
	public GameObject[] dialogSuccess;
	
	public GameObject breakRockSound;
	int myHitCount;
	
	GameObject dustEffInstante;
	
	void Start ()
	{
		// Integer Random.Range excludes its upper bound, so a rock needs 2 or 3 hits.
		myHitCount = Random.Range(2,4);
	}
	
	void Update ()
	{		
		
	}
	
	public virtual void SetMouseDown ()
	{
		dialogSuccess[Random.Range(0,dialogSuccess.Length)].SetActive(true);
		dustEffInstante = Instantiate(dustEffect,
							new Vector3(dustEffect.transform.position.x,
							dustEffect.transform.position.y,
							dustEffect.transform.position.z),
							Quaternion.Euler(new Vector3(282,0,0))
							);
		dustEffInstante.SetActive(true);
		myHitCount--;
		waitMessage.WaitingRestart();
		if(myHitCount <= 0)
		{
			GameController.BreakSuccess();
			breakRockSound.SetActive(true);
			stonbombEffect.SetActive(true);
			Destroy(gameObject);	
		}
	}
}
