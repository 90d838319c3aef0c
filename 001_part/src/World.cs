using System.Collections.Generic;

/// <summary>
/// The app's globals, kept for the whole run (UnityScript-style statics): the server addresses, the
/// login, the episode list from the server and the episode chosen on the select screen.
/// </summary>
public static class World
{
	/// <summary>
	/// One episode of the server's list (or of the copy kept in PlayerPrefs). enable: 0 off, 1 on sale,
	/// 2 free; buyEpisode: 1 once bought.
	/// </summary>
	public class DoraXmlData
	{
		public int id;
		public string name;
		public string name_English;
		public int version;
		public int version_English;
		public int enable;
		public int buyEpisode;
	}

	/// <summary>
	/// The English episodes of a package, one for each English level.
	/// </summary>
	public class DoraXmlEnglishPackageData
	{
		public int id;
		public string englishEpisodeName_Level1;
		public string englishEpisodeName_Level2;
	}

	// Server addresses: settings, pointed at this machine; a run sets them to the server it uses.
	public static string url_ApiBase = "http://127.0.0.1/api/";
	public static string url_BundleBase = "http://127.0.0.1/AssetBundles/";

	// Keys of outside services: left empty here.
	public static string GoogleAccountCode = string.Empty;
	public static string GoogleAccountClientID = string.Empty;
	public static string sharedSecretKey = string.Empty;
	public static string purchasekey = string.Empty;

	public static int langIdx;
	public static int langCaptionIdx = -1;

	public static string login_AccountID = string.Empty;
	public static string login_Password = string.Empty;
	public static string login_accesstoken = string.Empty;
	public static string userID = string.Empty;
	public static int englishLevel;

	public static bool bDataRecieve;
	public static bool bForceUpdate;
	public static string bundleVersion_Server = string.Empty;

	public static int currentEpisodeIndex;
	public static int currentEpisodeIndex_Server;
	public static int currentEnglishIndex;
	public static string nextEnglishEpisodeName_01 = string.Empty;
	public static string nextEnglishEpisodeName_02 = string.Empty;

	public static List<DoraXmlData> DoraXmlInfos = new List<DoraXmlData>();
	public static List<DoraXmlEnglishPackageData> DoraXmlEnglishPackageInfos = new List<DoraXmlEnglishPackageData>();

	public static string selectedEpisodeName = string.Empty;
	public static string selectedEnglishEpisodeName = string.Empty;
	public static string loadedLevelName = string.Empty;
}
