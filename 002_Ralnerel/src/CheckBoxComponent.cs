using UnityEngine;

/// <summary>
/// A check box: a tap ticks or unticks it (objCheck shows the tick).
/// </summary>
public class CheckBoxComponent : MonoBehaviour
{
    public GameObject objCheck;

    private bool isChecked = false;

    void OnMouseUpAsButton()
    {
        isChecked = !isChecked;
        objCheck.SetActive(isChecked);
    }

    public bool GetIsChecked()
    {
        return isChecked;
    }

    public void DeselectCheck()
    {
        isChecked = false;
        objCheck.SetActive(false);
    }
}
