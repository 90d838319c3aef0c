/*
 * Shows a reminder dialog once 10 seconds pass without timeInput being called. In multiMode the
 * dialog is dialogM[rand], an entry picked once in Start; otherwise it is dialog.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WaitTimer_e202w1 : MonoBehaviour {
    public float oldTime;

    public bool multiMode;
    public GameObject dialog;
    public GameObject[] dialogM;

    int rand;


    public WaitTimer_e202w1() {
    }

    public virtual void Start() {
        oldTime = Time.time;
        rand = Random.Range(0, dialogM.Length);
    }

    public virtual void Update() {
        // timeCHK is started every frame but only acts once oldTime is at least 10 seconds old.
        StartCoroutine(timeCHK());
    }

    public virtual IEnumerator timeCHK() {
        if (multiMode) {
            if (oldTime + 10 <= Time.time) {
                yield return new WaitForSeconds(0.1f);
                if (!ReferenceEquals(dialogM, null))
                    dialogM[rand].SetActive(true);

                // Restarting the window makes the reminder repeat about every 10 seconds until
                // input arrives.
                oldTime = Time.time;
            }
        } else {
            if (oldTime + 10 <= Time.time) {
                yield return new WaitForSeconds(0.1f);
                if (dialog != null)
                    dialog.SetActive(true);

                oldTime = Time.time;
            }
        }
    }

    public virtual void timeInput() {
        oldTime = Time.time;
    }

    public virtual void Main() {
    }
}
