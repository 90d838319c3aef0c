/*
 * Keeps promotion popup entries parsed from server XML. Call SetPrmotionPopupXmlData first to
 * store the trimmed text, then Parsing, which reads each promotion_popup node. For each android
 * node it starts a CheckServerImage coroutine on the given MonoBehaviour. Each coroutine appends
 * its entry to the list only after its image request finishes, so entries arrive asynchronously
 * and in completion order. IsOpenPromotionPopup and GetLeadDownloadData search that list by app id
 * and accept an entry only when the network is reachable, its condition is "1" and the current
 * date falls in its expiration range.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class LeadDownloadDataController
{
    private string strXml;
    /// <summary>
    /// Filled only by CheckServerImage and never cleared here, so each Parsing run appends more
    /// entries.
    /// </summary>
    private List<LeadDownloadData> leadDownloadDatas = new List<LeadDownloadData>();

  
    /// <summary>
    /// Set by CheckServerImage from the most recent error-free download.
    /// </summary>
    private Texture2D serverTexture;

    #region  프로모션 팝업창의 가장 중요한(오픈 조건 확인, 이미지 URL, 리다이렉션될 appid  정보가 담긴 LeadDownloadData를 가져옴)
    /// <summary>
    /// 프로모션의 오픈 조건을 체크 , 
    /// 프로모션의 오픈조건(네트워크 접속이 되어있는지, 프로모션이 만료가 되지 않았는지 체크)
    /// </summary>
    /// <param name="appId"> 프로모션의 APP ID</param>
    /// <returns></returns>
    public bool IsOpenPromotionPopup(string appId)
    {
        LeadDownloadData leadDownloadData = null;
        // leadDownloadDatas에서 특정 appId의 LeadDownloadData를 찾음
        for (int i = 0; i < leadDownloadDatas.Count; i++)
        {
            // There is no break, so when several entries share an appId, the last one is the entry
            // that gets checked.
            if (leadDownloadDatas[i].appId == appId)
            {
                leadDownloadData = leadDownloadDatas[i];
            }
        }

        if (leadDownloadData == null)
        {
            return false;
        }
        // 네트워크 체크
        if (!Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess())
        {
            return false;
        }

        if (leadDownloadData.IsCheckCondition())
        {
            // An empty expirationDate makes IsCheckExpirationDate return true, so the popup counts
            // as open with no date limit.
            return leadDownloadData.IsCheckExpirationDate(leadDownloadData.expirationDate);
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// 프로모션의 오픈 조건을 체크하고, 참이면 LeadDownloadData를 리턴하고 
    /// 거짓이면 NULL을 리턴
    /// </summary>
    /// <param name="appId">LeadDownloadData에 들어있는 appID</param>
    /// <returns></returns>
    public LeadDownloadData GetLeadDownloadData(string appId)
    {
        // Reruns the full open check, then returns the first entry in the list with this appId.
        if (IsOpenPromotionPopup(appId))
        {
            for (int i = 0; i < leadDownloadDatas.Count; i++)
            {
                if (leadDownloadDatas[i].appId == appId)
                {
                    return leadDownloadDatas[i];
                }
            }
            return null;
        }
        else
        {
            return null;
        }
    }
    #endregion

    #region 파싱 및 서버 이미지 체크
    /// <summary>
    /// xml을 읽어오고 파싱하기전에 string에 담음 
    /// </summary>
    /// <param name="_strXml"></param>
    public void SetPrmotionPopupXmlData(string _strXml)
    {
        // Null or empty input returns early and leaves any previously stored XML in place.
        if(string.IsNullOrEmpty(_strXml))
        {
            return;
        }
        strXml = _strXml.Trim();
    }

    /// <summary>
    /// xml 리스트화  파싱
    /// </summary>
    /// <param name="mono"></param>
    public void Parsing(MonoBehaviour mono)
    {
        if (string.IsNullOrEmpty(strXml))
        {
            return;
        }
     
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, LoadXml does not fetch external DTDs or entities named in the server
        // text.
        xmlDoc.XmlResolver = null;
        // LoadXml throws XmlException on malformed text, and nothing here catches it.
        xmlDoc.LoadXml(strXml);
        XmlDocParsing(mono, xmlDoc);
               
    }
    
    /// <summary>
    /// XmlDocment => LeadDownloadData로 파싱 
    /// XmlDocument형태를 LeadDownloadData로 가져옴, 서버 이미지가 존재하는지 체크
    /// </summary>
    /// <param name="mono"></param>
    /// <param name="xmlDoc"></param>
    private void XmlDocParsing(MonoBehaviour mono, XmlDocument xmlDoc)
    {
        // The path is relative to the document node, so the root element must be named data.
        XmlNodeList nodeList = xmlDoc.SelectNodes("data/ralnerel_event_popup/promotion_popup");

        if (nodeList == null)
        {
            return;
        }
        
        for (int i = 0; i < nodeList.Count; i++)
        {         
            XmlNode node = nodeList[i];
            LeadDownloadData leadDownloadData = new LeadDownloadData();

            // A missing child element returns from the whole method, so the remaining promotions
            // are not parsed. A non-android platform only skips this node.
            if (node.SelectSingleNode("platform") == null)
            {
                return;
            }
            if (node.SelectSingleNode("platform").InnerText != "android")
            {
                continue;
            }
            // The element name looked up is "condtion", exactly as written, so the server XML must
            // use that spelling.
            if (node.SelectSingleNode("condtion") == null)
            {
                return;
            }
            leadDownloadData.condition = node.SelectSingleNode("condtion").InnerText;
            if (node.SelectSingleNode("app_id") == null)
            {
                return;
            }
            leadDownloadData.appId = node.SelectSingleNode("app_id").InnerText;

            if (node.SelectSingleNode("expiration_date") == null)
            {
                return;
            }
            leadDownloadData.expirationDate = node.SelectSingleNode("expiration_date").InnerText;

            if (node.SelectSingleNode("image_url") == null)
            {
                return;
            }

            string language = Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language;
            // imgId joins the img_id attribute and the service language. For example, "banner"
            // with language "fr" gives "banner_fr".
            leadDownloadData.imgId = string.Format("{0}_{1}", node.SelectSingleNode("image_url").Attributes.GetNamedItem("img_id").Value, language);

            string _imgUrl = GetImageURL(node.SelectSingleNode("image_url").InnerText);

            // The index of the last '.'. The extension is cut there and replaced, so ".../a.jpg"
            // with "fr" becomes ".../a_fr.png".
            int slashIndex        = _imgUrl.LastIndexOf(".");
            string editValue      = _imgUrl.Remove(slashIndex);
            _imgUrl               = string.Format("{0}_{1}.png", editValue, language);

            // Runs on the caller's MonoBehaviour because this class is not one. The entry is added
            // only when the coroutine finishes.
            mono.StartCoroutine(CheckServerImage(_imgUrl, leadDownloadData));        
        }        
    }

    string GetImageURL(string xmlImgURL)
    {
        return xmlImgURL;
    }

    /// <summary>
    /// 코르틴으로 이미지를 체크
    /// </summary>
    /// <param name="imgURL"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    IEnumerator CheckServerImage(string imgURL, LeadDownloadData data)
    {
        bool existImage = false;

        // The request is polled once per frame until isDone, and then its error text is checked.
        WWW www = new WWW(imgURL);
        do
        {
            yield return null;
        } while (!www.isDone);

        // An empty or null error means success, and the downloaded texture is kept.
        if (string.IsNullOrEmpty(www.error))
        {
            serverTexture = www.texture;
        }
        else
        {
            existImage = false;
        }

        // 텍스처가 있고, 에러가 없으면 existImage를 체크
        if (serverTexture != null && www.error == null)
        {
            existImage = true;
        }

        // On failure, switches to the English image. With language "fr", ".../a_fr.png" is cut at
        // the last "fr" and becomes ".../a_en.png", and imgId "banner_fr" becomes "banner_en".
        if (!existImage)
        {
            int urlIndex = imgURL.LastIndexOf(Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language);
            string editValue = imgURL.Remove(urlIndex);

            imgURL = string.Format("{0}{1}.png", editValue, "en");
            data.imgId = string.Format("{0}_en", data.imgId.Remove(data.imgId.LastIndexOf("_")));
        }
     
        data.imageUrl = imgURL;
        // The entry is added whether or not any image was found.
        leadDownloadDatas.Add(data);

        www.Dispose();
    }
    #endregion
}
