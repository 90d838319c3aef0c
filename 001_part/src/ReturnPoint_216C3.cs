/*
 * Relays trigger entries by object name: LeadingRunners makes movementManager stop prefab
 * spawning, and doraCore makes it start the turn, both through SendMessage.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ReturnPoint_216C3 : MonoBehaviour
{
    public GameObject movementManager;

    public ReturnPoint_216C3()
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
        string otherName = other.gameObject.name;

        if (("LeadingRunners" == otherName))
        {
            movementManager.SendMessage("DisableRandomCreatePrefabs");
        }
        else if (("doraCore" == otherName))
        {
            movementManager.SendMessage("TurnObject");
        }
    }

    public virtual void Main()
    {
    }
}
