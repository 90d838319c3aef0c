using UnityEngine;

/// <summary>
/// One promotion entry built from server XML. All fields are raw strings taken from the XML.
/// </summary>
public class LeadDownloadData
{
    /// <summary>
    /// 팝업창 보여줄지 여부 0:비공개 1:공개 
    /// </summary>
    public string condition;
    /// <summary>
    /// 팝업창에서 리다이렉트될 앱 아이디
    /// </summary>
    public string appId;
    /// <summary>
    /// 팝업창이 열려야될 기간 ( 기간이 지나면 팝업창에 보이지 않는다) 
    /// </summary>
    public string expirationDate;
    /// <summary>
    /// 팝업창에 보여질 이미지 파일 이름 
    /// </summary>
    public string imgId;
    /// <summary>
    /// 팝업창에 보여질 이미지 파일 URL
    /// </summary>
    public string imageUrl;

    /// <summary>
    /// condition이 1인지 아닌지 체크 
    /// </summary>
    /// <returns></returns>
    public bool IsCheckCondition()
    {
        if(condition == "1")
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 만료기간이 넘었는지 체크 ,만료기간이 지나면 false
    /// </summary>
    /// <param name="date"></param>
    /// <returns></returns>
    public bool IsCheckExpirationDate(string date)
    {
        // An empty date string means no window, so the promotion counts as unexpired. A null
        // string is not handled here.
        if (date == string.Empty)
        {
            Debug.Log("IsCheckExpirationDate 빈문자열");
            return true;
        }
        /// 2015-07-01,2015-07-30
        string[] dates = new string[2];
        // Expects exactly "from,to", e.g. "2015-07-01,2015-07-30". Without a comma, dates[1]
        // throws. Both bounds are inclusive: a current time equal to from or to passes.
        dates = date.Split(',');

        string fromTo = dates[0];
        string ToFrom = dates[1];
        
        System.DateTime current = DoraPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();
        // DateTime.Parse follows the current culture and throws on unparsable text.
        System.DateTime from = System.DateTime.Parse(fromTo);
        System.DateTime to = System.DateTime.Parse(ToFrom);
        int comparefrom = current.CompareTo(from);
        int compareTo = current.CompareTo(to);
        if (comparefrom >= 0) { } else { return false; }
        if (compareTo <= 0) { } else { return false; }
        return true;
    }

}
