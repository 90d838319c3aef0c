/*
 * After waiting delaytime seconds, ActionStart turns chracter and chracter2 to face lookTarget's
 * current position. A time of 0 makes the iTween rotation immediate, and the other methods are
 * empty.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LookAt_itween_e202w1 : MonoBehaviour {
    public GameObject chracter;
    public GameObject chracter2;
    public GameObject lookTarget;
    public float delaytime;

    public LookAt_itween_e202w1() {
    }

    public virtual void Start() {
    }

    public virtual void Update() {
    }

    public virtual IEnumerator ActionStart() {
        yield return new WaitForSeconds(delaytime);
        iTween.LookTo(chracter, lookTarget.transform.position, 0f);
        iTween.LookTo(chracter2, lookTarget.transform.position, 0f);
    }

    public virtual void Main() {
    }
}
