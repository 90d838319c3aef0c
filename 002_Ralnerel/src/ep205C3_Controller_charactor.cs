/*
 * Switches a set of animators between looping run and walk animations, on Run and Walk messages.
 * Each actors entry uses the same index into run and walk, so both arrays need at least as many
 * entries as actors.
 */
using UnityEngine;

public class ep205C3_Controller_charactor : MonoBehaviour
{
    public Animator[] actors;
    public int[] run = { 111, 60 };    //trey, pet
    public int[] walk = { 110, 59 };    //trey, pet

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void Run()
    {
        for(int index = 0 ; index < actors.Length; index++)
            LoopAction(actors[index], run[index]);
    }

    void Walk()
    {
        for (int index = 0; index < actors.Length; index++)
            LoopAction(actors[index], walk[index]);
    }

    /// <summary>
    /// Action and LoopAction set the two bools to opposite values, so an animator is in one mode at
    /// a time, with the float carrying the chosen type number.
    /// </summary>
    void Action(Animator target, int index)
    {
        target.SetBool("Action", true);
        target.SetBool("LoopAction", false);
        target.SetFloat("ActionType", index);
    }

    void LoopAction(Animator target, int index)
    {
        target.SetBool("LoopAction", true);
        target.SetBool("Action", false);
        target.SetFloat("LoopActionType", index);
    }
}
