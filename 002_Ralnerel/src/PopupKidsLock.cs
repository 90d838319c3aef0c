/*
 * Parental lock popup that asks the user to tap the color named in its message. The caller shows
 * it through the popup controller, then calls ResetView with a lock type and a callback, which
 * refreshes the message with a random color. SelectColorButton works out which button was tapped
 * and starts CheckKidsLock. After a short wait that coroutine either runs a 3-2-1 countdown, logs
 * the unlock start and calls the callback with true, or deselects the button. Either way it then
 * closes. The callback is only ever called with true; a wrong choice closes the popup without
 * calling it.
 */
using UnityEngine;
using System.Collections;

public class PopupKidsLock : PopupUIView {
    /// <summary>
    /// Chooses which analytics label SendEventLog sends once the correct color is picked.
    /// </summary>
    private KidsLockType kidslockType;
    public delegate void KidsLockResult( bool isSuccess );

    public KidsLockResult callBackResult;
    public UILabel labelCount;
    public UILabel labelColor;

    public GameObject[] objColorArray;
    public string[] strColorKey;

    public string strColor = "Red";
    public int nColorIndex = 0;
    /// <summary>
    /// Index in objColorArray of the tapped button. If no button name matches, it keeps its
    /// previous value.
    /// </summary>
    public int nSelectIndex = 0;

	void Start () {
	

	}

    public override     void ShowView()
    {
        base.ShowView();
    }

    public override     void CloseView()
    {
        base.CloseView();
        labelCount.gameObject.SetActive(false);
    }

    public override     void RefreshView()
    {
        labelCount.gameObject.SetActive(false);

        labelColor.text = DoraPlatform.GetLocalizeManager().ReturnId("pop_kidslock_msg");

        // The integer Random.Range excludes its upper bound, so the result is 0, 1 or 2.
        // objColorArray must list red, green and purple in that order, because CheckKidsLock
        // compares array indices.
        nColorIndex = Random.Range(0, 3);

        switch (nColorIndex)
        {
            case 0: strColor = DoraPlatform.GetLocalizeManager().ReturnId("red"); break;
            case 1: strColor = DoraPlatform.GetLocalizeManager().ReturnId("green"); break;
            case 2: strColor = DoraPlatform.GetLocalizeManager().ReturnId("purple"); break;
        }

        // Puts the localized color name where the message has the [p0] placeholder.
        labelColor.text = labelColor.text.Replace("[p0]", strColor);


    }

    public void ResetView(KidsLockType type, KidsLockResult callback)
    {
        kidslockType = type;
        callBackResult = null;
        callBackResult = callback;

        RefreshView();
    }

    public void SelectColorButton(GameObject obj)
    {
       
        for (int i = 0; i < objColorArray.Length; i++)
        {
         
            // Buttons are matched by GameObject name, so each color button needs a distinct name.
            if(obj.name.Equals(objColorArray[i].name))
            {
                nSelectIndex = i;
                break;
            }
           
        }

        // Started by name so that DeselectColorButton can stop it with StopCoroutine using the
        // same string.
        StartCoroutine("CheckKidsLock");
    }
    IEnumerator CheckKidsLock()
    {
        // Half-second pause before the answer is judged.
        yield return new WaitForSeconds(0.5f);

        if (nSelectIndex == nColorIndex)
        {
            labelCount.gameObject.SetActive(true);
            labelCount.text = "3";

            // The start event is logged as soon as the countdown begins. The three 0.7-second
            // steps then take about 2.1 seconds before the callback.
            SendEventLog();
           
                     yield return new WaitForSeconds(0.7f);
            labelCount.text = "2";
                    yield return new WaitForSeconds(0.7f);
            labelCount.text = "1";
                    yield return new WaitForSeconds(0.7f);
            labelCount.gameObject.SetActive(false);

            // The callback runs before CloseView, so the caller acts while this popup is still
            // open.
            if (callBackResult != null)
            {
                callBackResult(true);
            }

            CloseView();
        }
        else
        {
            DeselectColorButton();
            CloseView();
        }
    }

    public void DeselectColorButton()
    {
        labelCount.gameObject.SetActive(false);
        // Stops a pending check if this is called while CheckKidsLock is still running.
        StopCoroutine("CheckKidsLock");
        // Resets the visual state of the tapped button through its KidsLockComponent.
        objColorArray[nSelectIndex].GetComponent<KidsLockComponent>().OnBtnDeActived();

    }
    
    private void SendEventLog()
    {
        switch (kidslockType) {
            case KidsLockType.PARENT :      // 부모님 잠금
                GASendLog.CreateBuilder().SetEventLabel(GATYPE.EVENT.LABEL.un_par_start).SendEventLog();
                break;
            case KidsLockType.HEART :       // 하트 부족   
                GASendLog.CreateBuilder().SetEventLabel(GATYPE.EVENT.LABEL.un_heart_start).SendEventLog();
                break;
            case KidsLockType.PASS :        // 프로필 삭제/초기화 잠금
                GASendLog.CreateBuilder().SetEventLabel(GATYPE.EVENT.LABEL.un_pass_start).SendEventLog();
                break;
            // The PRODUCT lock type sends no log.
            case KidsLockType.PRODUCT :     // 상품 구매 잠금                                                                                                    
                break;
            case KidsLockType.MOREAPPS_DEA :      //모어앱스 돈나오지 않는 줄넘기 잠금;
                GASendLog.CreateBuilder().SetEventLabel(GATYPE.EVENT.LABEL.un_dea_start).SendEventLog();
                break;
            case KidsLockType.MOREAPPS_SOLVEREL_S1:    //모어앱스 돈나오지 않는 줄넘기 잠금
                GASendLog.CreateBuilder().SetEventLabel(GATYPE.EVENT.LABEL.un_lwd1_start).SendEventLog();
                break;
            case KidsLockType.MOREAPPS_SOLVEREL_S2:    //모어앱스 돈나오지 않는 줄넘기 잠금
                GASendLog.CreateBuilder().SetEventLabel(GATYPE.EVENT.LABEL.un_lwd2_start).SendEventLog();
                break;
            case KidsLockType.MOREAPPS_SOLVEREL_S3:    //모어앱스 돈나오지 않는 줄넘기 잠금
                GASendLog.CreateBuilder().SetEventLabel(GATYPE.EVENT.LABEL.un_lwd3_start).SendEventLog();
                break;
            case KidsLockType.EVENT_PROMO_DEA:    //프로모션 이벤트  잠금
                GASendLog.CreateBuilder().SetEventLabel(GATYPE.EVENT.LABEL.unlock_dea_start).SendEventLog();
                break;
            case KidsLockType.EVENT_PROMO_SOLVEREL_S1: //프로모션 이벤트  잠금
                GASendLog.CreateBuilder().SetEventLabel(GATYPE.EVENT.LABEL.unlock_lwd1_start).SendEventLog();
                break;
            case KidsLockType.EVENT_PROMO_SOLVEREL_S2: //프로모션 이벤트  잠금
                GASendLog.CreateBuilder().SetEventLabel(GATYPE.EVENT.LABEL.unlock_lwd2_start).SendEventLog();
                break;
            case KidsLockType.EVENT_PROMO_SOLVEREL_S3: //프로모션 이벤트  잠금
                GASendLog.CreateBuilder().SetEventLabel(GATYPE.EVENT.LABEL.unlock_lwd3_start).SendEventLog();
                break;
        }
    }
}
