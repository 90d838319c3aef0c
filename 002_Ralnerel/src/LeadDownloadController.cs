/*
 * Loads two popup prefabs from Resources when Start runs. It instantiates them hidden as children
 * of this object and keeps their PopupLeadDownload and PopupLeadDownloadNotice components so other
 * code can reach them through the static instance. After each scene load it closes the notice
 * popup outside the main and report scenes, and may reopen it inside them. PopupLeadDownload.Close
 * calls OnEvent, which raises OnEndLeadDownload to any subscribers. The popup fields are only
 * filled in Start, so the query and close methods check popupLeadDownload for null first.
 */
using UnityEngine;

public class LeadDownloadController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so if several controllers exist, the one whose Awake runs last is the one
    /// reached through this field.
    /// </summary>
    public static LeadDownloadController instance = null;

    public PopupLeadDownload popupLeadDownload;
    public PopupLeadDownloadNotice popupLeadDownloadNotice;
    /// <summary>
    /// Folder under a Resources directory. The prefab name is appended to it, so "UI" loads
    /// "UI/Popup_LeadDownload".
    /// </summary>
    public string prefabPath;

    public string recommandRandomAppId;

    public LeadDownloadData leadDownloadData;

    public delegate void delegateCallBackEvent();
    public event delegateCallBackEvent OnEndLeadDownload;

    void Awake()
    {
        // GetComponent on this object returns this same component, so instance refers to this
        // controller.
        instance = GetComponent<LeadDownloadController>();
    }

    // Use this for initialization
    void Start()
    {
        GameObject popupLeadDownloadPrefab = Resources.Load(prefabPath + "/Popup_LeadDownload") as GameObject;
        GameObject popupLeadDownloadNoticePrefab = Resources.Load(prefabPath + "/Popup_LeadDownloadNotice") as GameObject;

        popupLeadDownloadPrefab = Instantiate(popupLeadDownloadPrefab);
        popupLeadDownloadNoticePrefab = Instantiate(popupLeadDownloadNoticePrefab);

        // Deactivates the new copies so both popups stay hidden until something calls their Open.
        if (popupLeadDownloadPrefab.activeSelf)
        {
            popupLeadDownloadPrefab.SetActive(false);
        }
        if (popupLeadDownloadNoticePrefab.activeSelf)
        {
            popupLeadDownloadNoticePrefab.SetActive(false);
        }

        // Parents both popups to the controller. Local position and scale are then reset so they
        // sit at its origin at unit scale.
        popupLeadDownloadPrefab.transform.parent = transform;
        popupLeadDownloadNoticePrefab.transform.parent = transform;

        popupLeadDownloadPrefab.transform.localPosition = Vector3.zero;
        popupLeadDownloadPrefab.transform.localScale = Vector3.one;

        popupLeadDownloadNoticePrefab.transform.localPosition = Vector3.zero;
        popupLeadDownloadNoticePrefab.transform.localScale = Vector3.one;

        popupLeadDownload = popupLeadDownloadPrefab.GetComponent<PopupLeadDownload>();
        popupLeadDownloadNotice = popupLeadDownloadNoticePrefab.GetComponent<PopupLeadDownloadNotice>();
    }

    void OnLevelWasLoaded() {
        // OnLevelWasLoaded is the Unity message sent after a scene loads; it reads
        // popupLeadDownloadNotice, which is only set once Start has run.
        if (!DoraPlatform.GetAppManager().IsMainScene() && !DoraPlatform.GetAppManager().IsReportScene())
        {
            if (popupLeadDownloadNotice.gameObject.activeSelf)
            {
                popupLeadDownloadNotice.Close();
            }
        }
        else
        {
            // Reopens the notice only if it was not marked closed, is not already showing, and the
            // first-main-landing flag is off.
            if (!popupLeadDownloadNotice.isClose && !popupLeadDownloadNotice.gameObject.activeSelf
                && !SystemGlobal.firstMainLanding)
            {
                popupLeadDownloadNotice.Open();
            }
        }
    }

    #region 공용 메소드
    public void OnEvent()
    {
        // A null check for when nothing has subscribed, since raising an event with no handlers
        // would throw.
        if (OnEndLeadDownload != null)
        {
            OnEndLeadDownload();
        }
    }

    public bool IsOpenLeadDownloadPopup()
    {
        // False both before Start has created the popup and while the popup is hidden.
        if (popupLeadDownload != null && popupLeadDownload.gameObject.activeSelf)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void CloseLeadDownloadPopup()
    {
        if (popupLeadDownload == null)
        {
            return;
        }

        if(popupLeadDownload.gameObject.activeSelf)
        {
            popupLeadDownload.Close();
        }
    }
    #endregion
}
