using UnityEngine;

/// <summary>
/// A colour button of the parental gate. A tap shows it pressed and hands the button to the popup above
/// it (PopupKidsLock.SelectColorButton); OnBtnDeActived releases it after a wrong pick.
/// </summary>
public class KidsLockComponent : MonoBehaviour
{
    public GameObject objPressed;

    void OnMouseUpAsButton()
    {
        objPressed.SetActive(true);
        SendMessageUpwards("SelectColorButton", gameObject);
    }

    public void OnBtnDeActived()
    {
        objPressed.SetActive(false);
    }
}
