using UnityEngine;

/// <summary>
/// Alert of the platform: a message and one button. The button closes the alert and runs the callback;
/// the back key closes it without the callback, unless PreventEasyClose was asked.
/// </summary>
public class PopupAlert : PopupUIView
{
    public delegate void AlertCallback();

    public UILabel labelMessage;
    public UILabel labelButton;
    public GameObject dim;

    private AlertCallback callBackConfirm;
    private bool isEasyClose = true;

    public override void ShowView()
    {
        base.ShowView();
        isEasyClose = true;
    }

    public PopupAlert ResetView(string message, string button, AlertCallback callback)
    {
        labelMessage.text = message;
        labelButton.text = button;
        callBackConfirm = callback;
        return this;
    }

    public PopupAlert PreventEasyClose()
    {
        isEasyClose = false;
        return this;
    }

    public void OnClickConfirm()
    {
        CloseView();
        if (callBackConfirm != null)
        {
            callBackConfirm();
        }
    }

    void Update()
    {
        if (isEasyClose && Input.GetKeyDown(KeyCode.Escape))
        {
            CloseView();
        }
    }
}
