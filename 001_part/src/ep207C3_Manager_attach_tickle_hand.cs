/*
 * While the mouse is held on this object's collider, spawns a tickle effect at the click ray's
 * origin, starts its hand motion and sends the press action; releasing stops the motion, destroys
 * the clone and sends the release action.
 */
using UnityEngine;

public class ep207C3_Manager_attach_tickle_hand : MonoBehaviour {

	public Camera cam;

	public GameObject eff_tickle;

	public GameObject pressAction;
	public GameObject releaseAction;

	Ray ray;

	GameObject eff_clone;

	ep207C3_Tickle_hand_motion manager;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown()
	{
		ray = cam.ScreenPointToRay (Input.mousePosition);
		eff_clone = Instantiate(eff_tickle, ray.origin, Quaternion.identity);
		eff_clone.SetActive(true);

		manager = (ep207C3_Tickle_hand_motion)eff_clone.GetComponent("ep207C3_Tickle_hand_motion");
		manager.ActionStart();

		pressAction.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
	}
	
	void OnMouseUp()
	{
		manager.ActionStop();
		Destroy(eff_clone);

		releaseAction.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
	}
}
