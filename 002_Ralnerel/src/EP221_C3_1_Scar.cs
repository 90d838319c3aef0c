/*
 * Cures a wound object when Cure is called, choosing the sequence by this object's own name. A
 * "thorn" object spawns a cure effect, lifts and flings its thorn child, then runs the scar
 * sequence. A "syringe" object hides an effect child and plays a syringe effect. Any other object
 * spawns the effect and goes straight to the scar sequence. Start must run first to cache the
 * cutscene manager and the scar and thorn children. Every path ends by reporting one cure to the
 * game manager.
 */
using UnityEngine;
using System.Collections;

public class EP221_C3_1_Scar : MonoBehaviour
{
    GameObject ScarObj;
    GameObject ThornObj;

    EP221_C3_1_CutScenes CutSceneManager;

    void Start()
    {
        CutSceneManager = GameObject.Find("Cutscene").GetComponent<EP221_C3_1_CutScenes>();
        for (int i = 0; i < transform.childCount; i++)
        {
            // Names are matched by substring, so a child whose name holds both words counts as the
            // scar, and a later match overwrites an earlier one.
            if (transform.GetChild(i).name.Contains("scar"))
            {
                ScarObj = transform.GetChild(i).gameObject;
            }
            else if (transform.GetChild(i).name.Contains("thorn"))
            {
                ThornObj = transform.GetChild(i).gameObject;
            }
        }
    }

    public void Cure()
    {
        if (this.name.Contains("thorn"))
        {
            GameObject _clone = CutSceneManager.EffectCure(this.transform.position);
            _clone.transform.parent = this.transform;
            StartCoroutine("Thorn");
        }
        else if (this.name.Contains("syringe"))
        {
            StartCoroutine("Syringe");
        }
        else
        {
            GameObject _clone = CutSceneManager.EffectCure(this.transform.position);
            _clone.transform.parent = this.transform;
            StartCoroutine("Scar");
        }
    }

    IEnumerator Thorn()
    { 
        iTween.MoveAdd(ThornObj, iTween.Hash("y", 0.5f, "time", 1f, "islocal", true));
        yield return new WaitForSeconds(1f);
        CutSceneManager.PlayAway();
        // The thorn is tilted, then moved 5 local units up over half a second. Scar starts at once
        // without waiting for that move to end.
        ThornObj.transform.localRotation = Quaternion.Euler(0, 0, -10);
        iTween.MoveAdd(ThornObj, iTween.Hash("y", 5, "time", 0.5f, "islocal", true));
        StartCoroutine("Scar");

    }

    IEnumerator Scar()
    {
        ScarObj.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(2f);
        ScarObj.SetActive(false);
        // ThornObj stays null when no child name contains "thorn".
        if (ThornObj != null)
        {
            ThornObj.SetActive(false);
        }
        this.transform.gameObject.SetActive(false);
        CureScar(this.gameObject);
    }

    IEnumerator Syringe()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name.Contains("eff"))
            {
                transform.GetChild(i).gameObject.SetActive(false);
                // Only the first child whose name contains "eff" is hidden.
                break;
            }
        }
        CutSceneManager.EffectSyringe(this.gameObject.transform.position);
        yield return new WaitForSeconds(2f);
        CureScar(this.gameObject);
    }

    void CureScar(GameObject Obj)
    {
        GameObject GM = GameObject.Find("GameManager");
        // Without a GameManager object, no cure is counted and this object is not hidden here.
        if (GM != null)
        {
            GM.GetComponent<EP221_C3_1_GameManager>().SetCureCount(1);
            this.transform.gameObject.SetActive(false);
        }
    }
}
