/*
 * Moves this object in a straight line to targetPosition over timeSpeed seconds through iTween
 * when MoveAction is called; Start, Update and Main do nothing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ActionMovement_227C2 : MonoBehaviour
{
	public Transform targetPosition;
	public float timeSpeed = 1;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void  MoveAction()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", targetPosition.position, "easeType", "linear", "time", timeSpeed));
	}

	public virtual void  Main()
	{
	}
}
