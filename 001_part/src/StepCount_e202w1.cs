/*
 * Counts calls to the StepCount coroutine. The fourth call activates nextScene and, after 0.05
 * seconds, deactivates this object. Later calls do nothing because cnt is then past 4.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StepCount_e202w1 : MonoBehaviour {
    public float cnt;
    public GameObject nextScene;

    public StepCount_e202w1() {
    }

    public virtual void Start() {
    }

    public virtual void Update() {
    }

    public virtual IEnumerator StepCount() {
        cnt++;
        if (cnt == 4.0f) {
            if (nextScene != null)
                nextScene.SetActive(true);

            yield return new WaitForSeconds(0.05f);
            gameObject.SetActive(false);
        }
    }

    public virtual void Main() {
    }
}
