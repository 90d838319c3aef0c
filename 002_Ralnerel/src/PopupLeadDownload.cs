/*
 * Promotion popup for another app. Setup must be called with a MoreAppsData before Open, because
 * Open reads moreapps_id. Open gets the entry from LeadDownloadDataController, which applies the
 * network, condition and date checks. It then takes the image from ImageObjectPool or downloads it
 * while a progress indicator shows, and logs a screen view. The download button opens the
 * kids-lock popup, and its success callback closes both lead popups, logs completion and opens the
 * store. Close stops any download, removes the indicator, hides the popup and raises the
 * controller's end event.
 */
using UnityEngine;
using System.Collections;
using Ralnerel.Util;

public class PopupLeadDownload : MonoBehaviour, RALNERELLeadDownload
{
    public UITexture appTexture;
    public GameObject checkBox;
    public GameObject check;
    public GameObject progressIndicator;
    public GameObject progressIndicatorRootParent;
    public WebviewProgress webviewProgress;

    private LeadDownloadDataController leadDownloadDataController;
    private LeadDownloadData leadDownloadData;

    /// <summary>
    /// Saves the "don't show again" choice under this type's name.
    /// </summary>
    private CheckPopupVisibleInPeriod checkPopupVisibleInPeriod = new CheckPopupVisibleInPeriod();
    private Texture2D mTex;

    private MoreAppsData moreAppsData;
    /// <summary>
    /// url and imgId are copied from the entry in Open, and WebImageLoad uses them later.
    /// </summary>
    private string url;
    private string imgId;

    #region 공용 메소드
    /// <summary>
    /// 팝업 오픈
    /// </summary>
    public void Open()
    {
        // Activated first because Unity cannot start a coroutine on an inactive object, and
        // CheckImagePool may start one.
        gameObject.SetActive(true);
        if (leadDownloadDataController == null)
        {
            // Fetched on the first Open and reused afterwards.
            leadDownloadDataController = DoraPlatform.GetTableData().GetLeadDownloadDataController();
        }
        RALNERELSoundPlayer.PlaySoundEff(RALNERELSoundPlayer.SoundName.ON_SOUND_POPUP);
        // Null when the promotion fails its open checks. The popup then stays visible with no
        // image loaded.
        leadDownloadData = leadDownloadDataController.GetLeadDownloadData(moreAppsData.moreapps_id);
        if (leadDownloadData != null)
        {
            url                 = leadDownloadData.imageUrl;
            imgId               = leadDownloadData.imgId;
            CheckImagePool();
        }
        SOLVERELScreenLogEvent();
    }
    void SOLVERELScreenLogEvent()
    {
        // Ids not listed here send no screen log.
        switch(moreAppsData.moreapps_id){
            case "1000000001": GASendLog.CreateBuilder().SetScreenName("event_promo_dea").SendScreenLog(); break;
            case "1000000003": GASendLog.CreateBuilder().SetScreenName("event_promo_lwd1").SendScreenLog(); break;
            case "1000000004": GASendLog.CreateBuilder().SetScreenName("event_promo_lwd2").SendScreenLog(); break;
            case "1000000005": GASendLog.CreateBuilder().SetScreenName("event_promo_lwd3").SendScreenLog(); break;
        }
    }
    /// <summary>
    /// 팝업 close
    /// </summary>
    public void Close()
    {
        // The name must match the string passed to StartCoroutine in CheckImagePool.
        StopCoroutine("WebImageLoad");
        if (webviewProgress != null)
        {
            Destroy(webviewProgress.gameObject);
        }
     
        RALNERELSoundPlayer.PlaySoundEff(RALNERELSoundPlayer.SoundName.ON_SOUND_BACK);
        gameObject.SetActive(false);
        // Every close, including from the checkbox and the store callback, raises
        // OnEndLeadDownload through the controller.
        LeadDownloadController.instance.OnEvent();
    }

    #endregion

    #region 이벤트,
    /// <summary>
    /// 해당 모어앱스 데이터로 다운로드 페이지 틀을 셋업해줌 
    /// </summary>
    /// <param name="_moreAppsData"></param>
    public void Setup(MoreAppsData _moreAppsData, bool _isCheckBox)
    {
        moreAppsData = _moreAppsData;
        //SOLVEREL, DEA일 경우 isCheckbox false
        if (_isCheckBox)
        {
            // The check mark stays hidden until OnClickCheckbox shows it.
            checkBox.SetActive(true);
            check.SetActive(false);
        }
        else
        {
            checkBox.SetActive(false);
        }
    }

    /// <summary>
    /// 다운로드 버튼 누르면 킬드락 팝업이 뜸
    /// </summary>
    public void OnClickDownloadButton()
    {
        RALNERELSoundPlayer.PlaySoundEff(RALNERELSoundPlayer.SoundName.ON_SOUND_CLICK);
        // The kids-lock popup key depends on SystemGlobal.SOLVEREL_S, e.g. SOLVEREL_S = 2 ->
        // "Popup_KidsLock_s2".
        var kidslockKey             = string.Format("{0}_s{1}", "Popup_KidsLock", SystemGlobal.SOLVEREL_S);
        // Show returns the base popup type, which is cast to PopupKidsLock. For ids not in the
        // switch, ResetView is not called, so the kids-lock popup keeps its previous lock type and
        // callback.
        var curPopup                = DoraPlatform.GetPopupManager().GetPopupController().Show(kidslockKey, false);
        var kidslockPopup           = (PopupKidsLock)curPopup;

        switch (moreAppsData.moreapps_id)
        {
            /* show the prompt; if the user responds correctly, then open the store page.
            otherwise, do nothing.
            */
            case "1000000001": kidslockPopup.ResetView(KidsLockType.EVENT_PROMO_DEA, CallBackOpenStore); break;
            case "1000000003": kidslockPopup.ResetView(KidsLockType.EVENT_PROMO_SOLVEREL_S1, CallBackOpenStore); break;
            case "1000000004": kidslockPopup.ResetView(KidsLockType.EVENT_PROMO_SOLVEREL_S2, CallBackOpenStore); break;
            case "1000000005": kidslockPopup.ResetView(KidsLockType.EVENT_PROMO_SOLVEREL_S3, CallBackOpenStore); break;
        }
        GASendLog.CreateBuilder().SetScreenName("unlock_event_promo").SendScreenLog();
    }
    /// <summary>
    /// 다시보지 않기 
    /// </summary>
    public void OnClickCheckbox()
    {
        RALNERELSoundPlayer.PlaySoundEff(RALNERELSoundPlayer.SoundName.ON_SOUND_CLICK);
        check.SetActive(true);
        // The key is GetType().ToString(), which is "PopupLeadDownload" here.
        checkPopupVisibleInPeriod.SavePropertyForCheckVisible(GetType().ToString());
        Close();
    }
    /// <summary>
    /// 킬드락 팝업 yes시 스토어로 이동
    /// </summary>
    /// <param name="_IsSuccess"></param>
    private void CallBackOpenStore(bool _IsSuccess)
    {
        // Closes this popup and then the notice popup through the controller singleton before
        // sending the user to the store.
        Close();
        LeadDownloadController.instance.popupLeadDownloadNotice.OnClickCloseButton();

        switch (moreAppsData.moreapps_id)
        {
            case "1000000001": GASendLog.CreateBuilder().SetEventLabel(GATYPE.EVENT.LABEL.unlock_dea_complete).SendEventLog(); break;
            case "1000000003": GASendLog.CreateBuilder().SetEventLabel(GATYPE.EVENT.LABEL.unlock_lwd1_complete).SendEventLog(); break;
            case "1000000004": GASendLog.CreateBuilder().SetEventLabel(GATYPE.EVENT.LABEL.unlock_lwd2_complete).SendEventLog(); break;
            case "1000000005": GASendLog.CreateBuilder().SetEventLabel(GATYPE.EVENT.LABEL.unlock_lwd3_complete).SendEventLog(); break;
        }
        //redirect to the store to download the item
        Ralnerel.RalnerelApplicationContext.GetConext().native.api.OpenAppStore(moreAppsData.GetStoreUrlWithTrackingSource(MoreAppsDataController.GetMoreAppsData("1000000004").moreapps_campaign_utm_source));
    }
    #endregion

    #region 이미지 풀 체크 
    /// <summary>
    /// 프로모션 PopUp창 texture 설정
    /// </summary>
    private void CheckImagePool()
    {
        // With no image id, no texture is set and nothing is downloaded.
        if (string.IsNullOrEmpty(leadDownloadData.imgId))
        {
            return;
        }

        // Looks in the image cache by imgId first. Only a miss shows the indicator and starts the
        // download.
        appTexture.mainTexture = ImageObjectPool.Get(leadDownloadData.imgId);
        if (appTexture.mainTexture == null)
        {
            // The indicator is parented under its root with its transform reset, and kept in
            // webviewProgress so Close or WebImageLoad can destroy it.
            GameObject indicator = Instantiate(progressIndicator);
            indicator.transform.parent = progressIndicatorRootParent.transform;
            indicator.transform.localScale = Vector3.one;
            indicator.transform.localPosition = Vector3.zero;
            webviewProgress = indicator.GetComponent<WebviewProgress>();

            StartCoroutine("WebImageLoad");
        }
    }
    
    IEnumerator WebImageLoad()
    {
        mTex = null;
        // url was set in Open from the entry's imageUrl.
        WWW www = new WWW(url);
        do
        {
            yield return null;
        } while (!www.isDone);

        if (string.IsNullOrEmpty(www.error))
        {
            mTex = www.texture;
        }

        if (mTex != null)
        {
            appTexture.mainTexture = mTex;

            // Only an error-free download is cached, under the imgId copied in Open.
            if (www.error == null)
            {
                ImageObjectPool.Add(imgId, appTexture.mainTexture as Texture2D);
            }            
        }

        // A failed download closes the popup, which also raises the end event.
        if (!string.IsNullOrEmpty(www.error))
        {
            Close();
        }

        if (webviewProgress != null)
        {
            Destroy(webviewProgress.gameObject);
        }
        www.Dispose();
    } 
    #endregion
}
