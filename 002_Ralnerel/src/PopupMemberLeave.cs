/*
 * Account withdrawal popup. The leave button stays disabled until the agree box is checked.
 * Pressing it shows a confirm alert whose callback posts a secession request. Success shows a
 * finished alert that PreventEasyClose is applied to, and its confirm logs the account out;
 * failure shows the network error alert.
 */
using UnityEngine;
public class PopupMemberLeave : PopupUIView
{
    public CheckBoxComponent cbAgree;
    public ButtonComponent btnMemberLeave;

    /// <summary>
    /// Filled by index from the more-apps bundle, so the bundle must have at least as many entries
    /// as there are labels.
    /// </summary>
    public UILabel[] appNameLabels;
    public UIGrid grid;

    private MoreAppsData[] moreAppsDatas;

    void Start()
    {

    }

    public override     void ShowView()
    {
        base.ShowView();
        // Each time it is shown, the checkbox is cleared and the button disabled, so agreement
        // must be given again.
        cbAgree.DeselectCheck();
        btnMemberLeave.ButtonDisable();
    }

    public override     void CloseView()
    {
        base.CloseView();
    }

    public override     void RefreshView()
    {
        for (int i = 0; i < appNameLabels.Length; i++)
        {
            appNameLabels[i].text = moreAppsDatas[i].moreapps_linebreak;
        }

    }
    public override     void ResetView()
    {
        moreAppsDatas = MoreAppsDataController.GetMoreAppsDataBundle();
        RefreshView();
    }

    public void OnClickMemberLeave()
    {
        string msg = DoraPlatform.GetLocalizeManager().ReturnId("pop_msg_finishbreak");
        string btnConfirm = DoraPlatform.GetLocalizeManager().ReturnId("btn_confirm");
        DoraPlatform.GetPopupManager().GetAlertController().Show(true).ResetView(msg, btnConfirm, SendSecessionData);
    }

    /// <summary>
    /// 체크박스 클릭 후 조건 활성화.
    /// </summary>
    public void OnClickCheckBox()
    {
        if (cbAgree.GetIsChecked())
            btnMemberLeave.ButtonEnable();
        else
            btnMemberLeave.ButtonDisable();
    }

    private void SendSecessionData()
    {
        ApiRequestSecession apiRequest = new ApiRequestSecession("none", SecessionCallback);
        DoraPlatform.PostRequest(apiRequest);
    }

    private void SecessionCallback(ApiResultData aRd)
    {
        if (aRd.Success())
        {
            LeaveSuccess();
        }
        else
        {
            DoraPlatform.PopupManager.AlertController.NetworkErrorAlertPopup();
        }
    }

    private void LeaveSuccess()
    {
        string msg = DoraPlatform.GetLocalizeManager().ReturnId("Alert_withraw_finished");
        string btnConfirm = DoraPlatform.GetLocalizeManager().ReturnId("btn_confirm");
        // The logout happens only from this alert's confirm callback.
        DoraPlatform.GetPopupManager().GetAlertController().Show(true).ResetView(msg, btnConfirm, OnBreakComplete).PreventEasyClose();
    }

    private void OnBreakComplete()
    {
        DoraPlatform.GetAccountManager().LogoutAccount();
    }
}
