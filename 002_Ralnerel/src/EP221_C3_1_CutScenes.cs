using UnityEngine;

/// <summary>
/// The cutscene side of the healing scene: makes the cure and syringe effects at a spot and plays
/// the patient's "away" reaction when a thorn is pulled out.
/// </summary>
public class EP221_C3_1_CutScenes : MonoBehaviour
{
    public GameObject effectCure;
    public GameObject effectSyringe;
    public GameObject awayAction;       // shown and sent ActionStart when a thorn flies away
    public AudioSource soundAway;

    public GameObject EffectCure(Vector3 pos)
    {
        GameObject _clone = Instantiate(effectCure, pos, effectCure.transform.rotation);
        _clone.SetActive(true);
        return _clone;
    }

    public void EffectSyringe(Vector3 pos)
    {
        GameObject _clone = Instantiate(effectSyringe, pos, effectSyringe.transform.rotation);
        _clone.SetActive(true);
    }

    public void PlayAway()
    {
        if (awayAction != null)
        {
            awayAction.SetActive(true);
            awayAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        }
        if (soundAway != null)
        {
            soundAway.Play();
        }
    }
}
