using UnityEngine;

/// <summary>
/// A character of the e205/W2 rhythm round: each action the round sends plays the Animator state of
/// the same name.
/// </summary>
public class e205W2_Charactor : MonoBehaviour {
    void IdleLoopAction()
    {
        GetComponent<Animator>().Play("IdleLoopAction");
    }

    void PlayLoopAction()
    {
        GetComponent<Animator>().Play("PlayLoopAction");
    }

    void PlayAction()
    {
        GetComponent<Animator>().Play("PlayAction");
    }
}
