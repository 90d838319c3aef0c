/*
 * Base for cards and stars. It holds the id that the question manager compares with the question
 * index, plus base and active transforms. Each subclass defines how it moves.
 */
using UnityEngine;

public abstract class ObjectBaseClass_quiz111 : MonoBehaviour
{
	public int id;
	public Transform BasePos;
	public Transform ActivePos;

	void Start ()
	{
	}
	
	void Update ()
	{
	}

	public int GetID ()
	{
		return id;
	}

	public abstract void MoveToBasePos ();

	public abstract void MoveToActivePos (Transform targetPos);
}
