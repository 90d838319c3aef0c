/*
 * When a listed object enters this trigger, tweens it over movingTime seconds: +3 on x, plus +3 on
 * z for obj_left entries or -3 on z for obj_right entries.
 */
using UnityEngine;

[System.Serializable]
public class pa : MonoBehaviour {
	public GameObject[] obj_left;
	public GameObject[] obj_right;
	public Vector3 pos;
	public float movingTime = 0;
	//Use this for initialization
	public virtual void Awake () {
    }

    public virtual void OnTriggerEnter(Collider other){
		Debug.Log("playing" + other.gameObject);

        for(int i = 0; i < obj_left.Length; i++) {
            if (other.gameObject == obj_left[i]) {
                // The target is taken from the current position, so every new trigger entry moves
                // the object a further 3 units.
                iTween.MoveTo(obj_left[i], iTween.Hash("x", obj_left[i].transform.position.x + 3, "z", obj_left[i].transform.position.z + 3, "time", movingTime));
            }
        }

        for(int i = 0; i < obj_right.Length; i++) {
            if (other.gameObject == obj_right[i]) {
                iTween.MoveTo(obj_right[i], iTween.Hash("x", obj_right[i].transform.position.x + 3, "z", obj_right[i].transform.position.z - 3, "time", movingTime));
            }
        }
	}
}
