using UnityEngine;

/// <summary>
/// What a hurdle on the boat race course is, set on each hurdle in the inspector. The boat reads it
/// on contact; ep207C1_Controller_game.ChangeCrocPosition treats 1 as a failure and 0 and 3 as
/// successes (state%2 picks the praise), so a good hurdle is 0 and a jump 3.
/// </summary>
public class ep207C1_huddle_info : MonoBehaviour
{
    public const int SUCCESS = 0;
    public const int FAIL = 1;
    public const int JUMP = 3;

    public int info = SUCCESS;

    public int GetInfo()
    {
        return info;
    }
}
