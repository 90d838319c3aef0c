using UnityEngine;

/// <summary>
/// Counts the cured scars, thorns and syringe spots of the patient. When the count reaches
/// clearCount, clearObj is shown.
/// </summary>
public class EP221_C3_1_GameManager : MonoBehaviour
{
    public int clearCount;
    public GameObject clearObj;

    private int cureCount = 0;

    public void SetCureCount(int count)
    {
        cureCount += count;
        if (cureCount >= clearCount && clearObj != null)
        {
            clearObj.SetActive(true);
        }
    }
}
