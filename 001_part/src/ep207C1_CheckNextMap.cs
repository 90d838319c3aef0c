/*
 * Reacts to the player entering this trigger: it reports the player's position to the controller's
 * AttachHuddle, then moves nextMap to intervalPos past this object's x, keeping nextMap's y and z.
 */
using UnityEngine;

[System.Serializable]
public class ep207C1_CheckNextMap : MonoBehaviour
{
    public GameObject nextMap;
    public float intervalPos = 28.9f;
    public GameObject controller;
	// Use this for initialization
    public void Start() {

	}
	
	// Update is called once per frame
    public void Update() {
	
	}

    public void OnTriggerEnter(Collider other)
    {
        Debug.Log("other :" + other.gameObject);

        if (other.gameObject.tag == "Player")
        {
            Debug.Log("player :" + other.gameObject);
            
            if (controller != null)
                controller.SendMessage("AttachHuddle", other.gameObject.transform.position, SendMessageOptions.DontRequireReceiver);

            // Example: this trigger at x 10 with intervalPos 28.9 puts nextMap at x 38.9.
            Vector3 tmpPos = nextMap.transform.position;
            tmpPos.x = gameObject.transform.position.x + intervalPos;
            nextMap.transform.position = tmpPos;
        }
    }
}
