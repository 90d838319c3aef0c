/*
 * Reacts to trigger contacts by the exact name of the other object and sends messages out to the
 * managers. Both name checks run on every contact, and other names are ignored. Because every
 * message uses DontRequireReceiver, a target without the handler is passed over without an error.
 */
using System;
using UnityEngine;
using UnityScript;
using Boo.Lang.Runtime;

[Serializable]
public class e102w2_ColliderListener : MonoBehaviour
{
    public GameObject Mgr;

    public GameObject TimeWaitActionItem;

    public GameObject InputSoundCutscene;

    public GameObject originSpeedActionItem;

    public GameObject InputMgr;

    public e102w2_ColliderListener()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        string a = other.gameObject.name;
        if (a == "collider_tico")
        {
            Debug.Log(RuntimeServices.op_Addition("============================>>> Trigger in", "collider_tico"));
            // Touch and movement are switched off in InputMgr before Mgr starts CollisionCheck, so
            // a later soundInputOn finds moveEnable false and cannot move the character while the
            // fail sequence plays.
            InputMgr.SendMessage("Set_Touch_Disable", SendMessageOptions.DontRequireReceiver);
            InputSoundCutscene.SetActive(false);
            InputMgr.SendMessage("SetMoveDisable", SendMessageOptions.DontRequireReceiver);
            Mgr.SendMessage("CollisionCheck", SendMessageOptions.DontRequireReceiver);
            TimeWaitActionItem.SendMessage("OnDisable", SendMessageOptions.DontRequireReceiver);
        }
        string b = other.gameObject.name;
        if (b == "Cube")
        {
            Debug.Log(RuntimeServices.op_Addition("============================>>> Trigger in", "groundCollider"));
            // Ground contact: the manager hides the acorn and plans the next round, and
            // AcornSpeedorigin stops the extra downward push added by the action translator.
            Mgr.SendMessage("AcornCollisionCheck", SendMessageOptions.DontRequireReceiver);
            originSpeedActionItem.SendMessage("AcornSpeedorigin", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void Main()
    {
    }
}
