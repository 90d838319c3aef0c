using UnityEngine;

/// <summary>
/// Server request that withdraws the signed-in member (api "solverel.auth.user.secession"), with the
/// reason given. DoraPlatform.PostRequest sends it and hands the answer to the callback.
/// </summary>
public class ApiRequestSecession
{
    public delegate void ApiCallback(ApiResultData result);

    public const string API = "solverel.auth.user.secession";

    public string reason;
    public ApiCallback callback;

    public ApiRequestSecession(string _reason, ApiCallback _callback)
    {
        reason = _reason;
        callback = _callback;
    }

    public WWWForm GetForm()
    {
        WWWForm form = new WWWForm();
        form.AddField("jtype", "json");
        form.AddField("reason", reason);
        return form;
    }
}
