/*
 * Popup linking to the shop and mission pages. ShowView plays a sound, shows the view and then
 * refreshes it, so the speech bubble appears only for guest members. Each button opens its page
 * modal and then closes this popup.
 */
using UnityEngine;

public class PopupLeadPayment : PopupUIView
{
    public GameObject speechObj;

    void Start()
    {
    }

    public override     void ShowView()
    {
        RALNERELSoundPlayer.PlaySoundEff(RALNERELSoundPlayer.SoundName.ON_SOUND_OPEN);
        base.ShowView();
        ResetView();
    }

    public override     void CloseView()
    {
        base.CloseView();
    }

    public override     void RefreshView()
    {
        if (DoraPlatform.GetAccountManager().IsGuestIdMember())
        {
            speechObj.SetActive(true);
        }
        else
        {
            speechObj.SetActive(false);
        }
    }

    public override     void ResetView()
    {
        RefreshView();
    }


    public void OnClickShop()
    {
        // The page modal is opened before this popup closes.
        DoraPlatform.GetPopupManager().GetPageModalController().Show("Popup_Shop_s2",false);
        CloseView();
    }

    public void OnClickPoint()
    {
        DoraPlatform.GetPopupManager().GetPageModalController().Show("Popup_Mission2", false);
        CloseView();
    }
}
