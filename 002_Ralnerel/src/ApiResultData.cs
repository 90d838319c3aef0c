using System.Collections.Generic;

/// <summary>
/// The game server's answer to a request: JSON {"result":{"ret":"success"|...}, "data":{...}}, or the
/// transport error when there was no answer.
/// </summary>
public class ApiResultData
{
    public string error;
    public string text;

    public ApiResultData(string _error, string _text)
    {
        error = _error;
        text = _text;
    }

    public bool Success()
    {
        if (!string.IsNullOrEmpty(error) || string.IsNullOrEmpty(text))
        {
            return false;
        }
        Dictionary<string, object> answer = MiniJSON.Json.Deserialize(text) as Dictionary<string, object>;
        object result;
        if (answer == null || !answer.TryGetValue("result", out result))
        {
            return false;
        }
        Dictionary<string, object> ret = result as Dictionary<string, object>;
        return ret != null && ret.ContainsKey("ret") && (ret["ret"] as string) == "success";
    }
}
