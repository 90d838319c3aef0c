using System;

/// <summary>
/// One of the company's other apps, as the more-apps list (Data/moreapps.json) describes it.
/// </summary>
[Serializable]
public class MoreAppsData
{
    public string moreapps_id;
    /// <summary>
    /// The app's name with a line break, for two-line labels.
    /// </summary>
    public string moreapps_linebreak;
    public string moreapps_package;
    public string moreapps_campaign_utm_source;

    /// <summary>
    /// The app's store page, telling the store which campaign sent the player.
    /// </summary>
    public string GetStoreUrlWithTrackingSource(string utmSource)
    {
        return string.Format("market://details?id={0}&referrer=utm_source%3D{1}", moreapps_package, utmSource);
    }
}
