using UnityEngine;

/// <summary>
/// Small promotion notice on the main and report scenes. Once the player closes it (its close button, or
/// after going to the store), it stays closed for the rest of the run.
/// </summary>
public class PopupLeadDownloadNotice : MonoBehaviour
{
    public bool isClose = false;

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void OnClickCloseButton()
    {
        isClose = true;
        Close();
    }
}
