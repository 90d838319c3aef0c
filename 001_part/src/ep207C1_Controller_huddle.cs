using UnityEngine;

/// <summary>
/// Places the course's hurdles. ep207C1_Controller_game asks for them at the boat's position as it
/// reaches the end of a map; a copy of one of huddle, chosen at random, goes distance ahead of that
/// point in the boat's lane. Each is a good or bad hurdle (tag CollisionBox, with
/// ep207C1_huddle_info) or a ramp holding a child named "jump".
/// </summary>
[System.Serializable]
public class ep207C1_Controller_huddle : MonoBehaviour
{
    public GameObject[] huddle;
    public float distance = 10;

    public void AttachHuddle(Vector3 pos)
    {
        pos.x += distance;
        GameObject obj = Instantiate(huddle[Random.Range(0, huddle.Length)], pos, Quaternion.identity);
        obj.SetActive(true);
    }
}
