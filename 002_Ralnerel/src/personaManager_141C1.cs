/*
 * Sets the persona flag on the same object's ActorChar at start from bPersona; the other methods
 * later switch that flag or the component's enabled state.
 */
using UnityEngine;

public class personaManager_141C1 : MonoBehaviour {
	private ActorChar actorMgr;

	public bool bPersona = true;

	// Use this for initialization
	void Start () {
		actorMgr = gameObject.GetComponent<ActorChar>();

		if(bPersona)
		{
			ActivatePersona();
		}
		else
		{
			DeactivatePersona();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void ActivatePersona()
	{
		actorMgr.persona = true;
	}

	void DeactivatePersona()
	{
		actorMgr.persona = false;
	}

	void ActivateActorChar()
	{
		actorMgr.enabled = true;
	}

	void DeactivateActorChar()
	{
		actorMgr.enabled = false;
	}
}
