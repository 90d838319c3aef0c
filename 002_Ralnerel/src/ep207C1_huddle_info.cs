using UnityEngine;

/// <summary>
/// What a hurdle on the river is, read by the boat when it runs into it (tag CollisionBox):
/// SUCCESS (a good hurdle: boost) or FAIL (a bad one: spin). The values are the states that
/// ep207C1_Controller_game.ChangeCrocPosition takes (0 a success, 1 a failure); JUMP (2) is the
/// state the boat reports for a jump ramp, which it knows by name.
/// </summary>
public class ep207C1_huddle_info : MonoBehaviour {

    public const int SUCCESS = 0;
    public const int FAIL = 1;
    public const int JUMP = 2;

    public int info = SUCCESS;

    public int GetInfo()
    {
        return info;
    }
}
