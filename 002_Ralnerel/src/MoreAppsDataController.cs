using System.IO;
using System.Text.Json;

/// <summary>
/// The more-apps list, read once from Data/moreapps.json (shipped inside the assembly).
/// </summary>
public static class MoreAppsDataController
{
    private static MoreAppsData[] moreAppsDatas;

    public static MoreAppsData[] GetMoreAppsDataBundle()
    {
        if (moreAppsDatas == null)
        {
            using (Stream stream = typeof(MoreAppsDataController).Assembly.GetManifestResourceStream("moreapps.json"))
            {
                moreAppsDatas = JsonSerializer.Deserialize<MoreAppsData[]>(stream, new JsonSerializerOptions { IncludeFields = true });
            }
        }
        return moreAppsDatas;
    }

    /// <summary>
    /// The app with that id, or null.
    /// </summary>
    public static MoreAppsData GetMoreAppsData(string id)
    {
        foreach (MoreAppsData data in GetMoreAppsDataBundle())
        {
            if (data.moreapps_id == id)
            {
                return data;
            }
        }
        return null;
    }
}
