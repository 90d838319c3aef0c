/*
 * Runs the app's startup sequence and its server calls. Start restores the language and saved
 * login from PlayerPrefs, waits for the version check, then starts the login, which on success
 * fetches the episode list and loads the landing scene. Most requests are coroutines that build a
 * WWW call on World.url_ApiBase, wait for it, parse the JSON with MiniJSON and branch on
 * result.ret being "success" or "failure". On "failure" they send the server's code to a
 * NetworkMessagePopUp receiver. Public Set/Send methods put their argument in a private field and
 * start the matching Process_ coroutine by name. Server data is copied to PlayerPrefs so an
 * offline start can rebuild the episode list.
 */
using System;
using UnityScript.Lang;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections;
using System.Text;

[Serializable]
public class Controller_WebData : MonoBehaviour
{
	/// <summary>
	/// Zero-based episode index set by SetBuyEpisode or SetEpisodeIndex. Requests send it plus one
	/// as episode_schedule_id, so 4 goes out as "5". This undoes the minus one applied when the
	/// list is parsed.
	/// </summary>
	private int index_Episode;
	/// <summary>
	/// Episode name handed from SetDownloadComplete to Process_DownloadComplete, which copies it
	/// into the query before its first yield.
	/// </summary>
	private string name_Episode = string.Empty;
	/// <summary>
	/// New password handed from ModifyPassword to Process_ModifyPassword. It is read into the form
	/// before the request and again after a success reply, so a second ModifyPassword call in
	/// between changes what gets saved as the login password.
	/// </summary>
	private string password = string.Empty;
	/// <summary>
	/// Address handed from SendEmail to Process_SendEmail.
	/// </summary>
	private string email = string.Empty;
	/// <summary>
	/// Action name stored by SendLog.
	/// </summary>
	private string userAct = string.Empty;
	private string episodeName = string.Empty;
	/// <summary>
	/// Chooses how Process_GetData finishes. When true, it notifies the GameController-tagged
	/// object instead of loading the landing scene, and it stays on the current scene after a
	/// network error. It is read only after the reply arrives, so a later GetEpisodeListData call
	/// can change it mid-request.
	/// </summary>
	private bool bFromEpisodeList;
	
	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine. Saved settings and English package defaults
	/// load first, with no network needed. The version check is then awaited so World.bDataRecieve
	/// is settled before Process_Login reads it.
	/// </summary>
	public virtual IEnumerator Start()
	{
		World.langIdx = PlayerPrefs.GetInt("World.langIdx", 0);
		// A missing caption index comes back as -1, while a missing language index comes back as
		// 0.
		World.langCaptionIdx = PlayerPrefs.GetInt("World.langCaptionIdx", -1);
		Load_LocalEnglishPackageInfos();
		World.login_AccountID = PlayerPrefs.GetString("login_AccountID", string.Empty);
		World.login_Password = PlayerPrefs.GetString("login_Password", string.Empty);	   
		
		// Waiting here matters because Process_Login uses World.bDataRecieve to tell whether the
		// server answered and whether the offline landing scene has already been loaded.
		yield return StartCoroutine_Auto(Process_CheckVersion());
		
		// The login is not awaited, so SendLog runs right after the login request is sent, not
		// after it completes.
		StartCoroutine_Auto(Process_Login());
		SendLog("appStart");
	}
	
	/// <summary>
	/// Posts an OAuth 2.0 authorization-code grant built from World.GoogleAccountCode and
	/// World.GoogleAccountClientID to the token endpoint. It only logs the reply or the error and
	/// stores nothing.
	/// </summary>
	public virtual IEnumerator SendGoogleAccountAccess()
	{
		WWWForm form = new WWWForm();
		form.AddField("code", World.GoogleAccountCode);
		form.AddField("client_id", World.GoogleAccountClientID);
		form.AddField("client_secret", "zzz");
		form.AddField("redirect_uri", "http://localhost");
		form.AddField("grant_type", "authorization_code");
		// Logs the headers WWWForm will send with the form body.
		Debug.Log(RuntimeServices.op_Addition("form.headers = ", form.headers));
		string url = "https://accounts.google.com/o/oauth2/token";
		WWW www = new WWW(url, form);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			print(RuntimeServices.op_Addition("Error www: ", www.error));
		}
		else
		{
			Debug.Log(www.text);
		}
	}
	
	/// <summary>
	/// Builds a subscription purchase lookup URL that ends in the saved Subscription_Signature
	/// value, issues a GET, and logs the reply.
	/// </summary>
	public virtual IEnumerator SendVerifyingReceiptData_Android()
	{
		string signature = PlayerPrefs.GetString("Subscription_Signature", string.Empty);
		// With no saved signature the coroutine ends before any request is made.
		if (signature == string.Empty)
		{
			yield break;
		}
		Debug.Log("SendVerifyingReceiptData_Android");
		string url = "https://www.googleapis.com/androidpublisher/v1.1/applications/";
		// The pieces are joined as they are, so the signature becomes the last path segment with
		// no escaping.
		url = RuntimeServices.op_Addition(url, "/subscriptions/subscription_test02/purchases/");
		url = RuntimeServices.op_Addition(url, signature);
		Debug.Log(RuntimeServices.op_Addition("url = ", url));
		WWW www = new WWW(url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			print(RuntimeServices.op_Addition("Error downloading: ", www.error));
		}
		else
		{
			Debug.Log(www.text);
		}
	}
	
	/// <summary>
	/// Sends the saved Subscription_Signature and World.sharedSecretKey as a JSON body to the
	/// receipt verification endpoint, then logs the reply's status field. It ends at once when no
	/// signature is saved.
	/// </summary>
	public virtual IEnumerator SendVerifyingReceiptData()
	{
		string signature = PlayerPrefs.GetString("Subscription_Signature", string.Empty);
		if (signature == string.Empty)
		{
			yield break;
		}
		Debug.Log("SendVerifyingReceiptData");
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add("receipt-data", signature);
		dic.Add("password", World.sharedSecretKey);
		string data = MiniJSON.Json.Serialize(dic);
		// The JSON is turned into bytes with the platform's default encoding. Passing a byte array
		// to WWW makes this a POST with a raw body instead of form fields.
		byte[] postData = Encoding.Default.GetBytes(data);
		string url = "https://buy.itunes.apple.com/verifyReceipt";
		WWW www = new WWW(url, postData);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			print(RuntimeServices.op_Addition("Error downloading: ", www.error));
		}
		else
		{
			Debug.Log(www.text);
			string jsonString = www.text;
			Dictionary<string, object> dict = new Dictionary<string, object>();
			object parsed = MiniJSON.Json.Deserialize(jsonString);
			// This check-then-coerce pattern recurs in every parser below. A value that already
			// has the wanted type is cast directly; anything else goes through the Boo runtime's
			// RuntimeServices.Coerce, and the cast that follows throws if the result still isn't
			// that type.
			if (!(parsed is Dictionary<string, object>))
			{
				parsed = (Dictionary<string, object>) RuntimeServices.Coerce(
					parsed,
					typeof(Dictionary<string, object>));
			}
			dict = (Dictionary<string, object>)parsed;
			// The Dictionary indexer throws KeyNotFoundException when the reply has no status key,
			// which ends the coroutine.
			object status = dict["status"];
			Debug.Log(RuntimeServices.op_Addition("status = ", status));
		}
	}
	
	/// <summary>
	/// Posts the device's unique identifier and a JSON object to check.json, then logs the reply.
	/// The object holds the saved PlayTime plus fixed numbers under three other keys.
	/// </summary>
	public virtual IEnumerator SendData()
	{
		Dictionary<string, int> dic = new Dictionary<string, int>();
		dic.Add("playtime", PlayerPrefs.GetInt("PlayTime", 0));
		dic.Add("e000", 1111);
		dic.Add("e000Gift", 222);
		dic.Add("e000GiftBox", 111);
		string data = MiniJSON.Json.Serialize(dic);
		WWWForm form = new WWWForm();
		form.AddField("udid", SystemInfo.deviceUniqueIdentifier);
		form.AddField("gamedata", data);
		// Decodes the url-encoded form body back to text only so it can be logged.
		string text = Encoding.Default.GetString(form.data);
		Debug.Log(RuntimeServices.op_Addition("form.data: ", text));
		string url = RuntimeServices.op_Addition(World.url_ApiBase, "check.json");
		WWW download = new WWW(url, form);
		yield return download;
		if (!string.IsNullOrEmpty(download.error))
		{
			print(RuntimeServices.op_Addition("Error downloading: ", download.error));
		}
		else
		{
			Debug.Log(download.text);
		}
	}
	
	/// <summary>
	/// Asks the server for app info with the os and language; the access_token parameter is empty.
	/// A network error switches to offline mode. A reply sets World.bDataRecieve and, on success,
	/// records the latest server version and the forced-update flag.
	/// </summary>
	public virtual IEnumerator Process_CheckVersion()
	{
		// This request sends "android" on every platform except iPhone. The login and list calls
		// instead fall back to "ios" on platforms other than Android.
		WWW www = new WWW(RuntimeServices.op_Addition(RuntimeServices.op_Addition(World.url_ApiBase, "solverel.app.getInfo"), "?os=" + (Application.platform == RuntimePlatform.IPhonePlayer ? "ios" : "android") + "&language=kor&access_token="));
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(RuntimeServices.op_Addition("Error www: ", www.error));
			// Offline path: restores saved progress and the episode list from the values
			// Process_GetData stored, then opens the landing scene. World.bDataRecieve stays
			// false, which tells Process_Login not to open it a second time.
			World.currentEpisodeIndex = PlayerPrefs.GetInt("currentEpisodeIndex", 0);
			World.currentEpisodeIndex_Server = PlayerPrefs.GetInt("currentEpisodeIndex_Server", 0);
			World.bundleVersion_Server = PlayerPrefs.GetString("bundleVersion_Server");
			World.currentEnglishIndex = PlayerPrefs.GetInt("currentEnglishIndex", 0);
			World.englishLevel = PlayerPrefs.GetInt("englishLevel", 0);
			Load_LocalInfos();
			Application.LoadLevel("SOLVEREL_Landing_Korea");
		}
		else
		{
			Debug.Log(www.text);
			// Set before parsing, so a reply that later fails to parse still counts as the server
			// having answered.
			World.bDataRecieve = true;
			string jsonString = www.text;
			Dictionary<string, object> dict = new Dictionary<string, object>();
			object parsed = MiniJSON.Json.Deserialize(jsonString);
			if (!(parsed is Dictionary<string, object>))
			{
				parsed = (Dictionary<string, object>) RuntimeServices.Coerce(
					parsed,
					typeof(Dictionary<string, object>));
			}
			dict = (Dictionary<string, object>)parsed;
			string gameData = null;
			Dictionary<string, object> dict_GameData = new Dictionary<string, object>();
			object result = dict["result"];
			if (!(result is Dictionary<string, object>))
			{
				result = (Dictionary<string, object>)RuntimeServices.Coerce(
					result,
					typeof(Dictionary<string, object>));
			}
			dict_GameData = ((Dictionary<string, object>) result);
			object ret = dict_GameData["ret"];
			if (!(ret is string))
			{
				ret = (string) RuntimeServices.Coerce(ret, typeof(string));
			}
			gameData = (string)ret;
			if (gameData == "success")
			{
				Dictionary<string, object> dict_GameData2 = new Dictionary<string, object>();
				object data = dict["data"];
				if (!(data is Dictionary<string, object>))
				{
					data = (Dictionary<string, object>)RuntimeServices.Coerce(
						data,
						typeof(Dictionary<string, object>));
				}
				dict_GameData2 = ((Dictionary<string, object>) data);
				// The key is spelled lastest_ver in the reply. A direct string cast is used here,
				// so a non-string value throws.
				World.bundleVersion_Server = ((string)dict_GameData2["lastest_ver"]);
				object forcedUpdateFl = dict_GameData2["forced_update_fl"];
				if (!(forcedUpdateFl is string))
				{
					forcedUpdateFl = (string) RuntimeServices.Coerce(forcedUpdateFl, typeof(string));
				}
				gameData = (string)forcedUpdateFl;
				// Only "y" changes the flag, and only to true; any other value leaves
				// World.bForceUpdate as it was.
				if (gameData == "y")
				{	
					World.bForceUpdate = true;
				}
			}
			else if (gameData == "failure")
			{
				// On failure the server's code, not a message, goes to the popup receiver on this
				// object. DontRequireReceiver keeps SendMessage quiet if no component handles it.
				object code = dict_GameData["code"];
				if (!(code is string))
				{
					code = (string) RuntimeServices.Coerce(code, typeof(string));
				}
				gameData = (string)code;
				gameObject.SendMessage("NetworkMessagePopUp", gameData, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Logs in with the saved email and password. On success it stores the user id, English level
	/// and access token, then chains to the episode list fetch.
	/// </summary>
	public virtual IEnumerator Process_Login()
	{
		// The missing-credentials check runs only when the version check answered. After a failed
		// check the login request is still sent, even with empty credentials.
		if (World.bDataRecieve)
		{
			if (World.login_AccountID == string.Empty || World.login_Password == string.Empty)
			{
				// No saved login sends the user to the account scene without any request.
				Application.LoadLevel("SOLVEREL_Account_Korea");
				yield break;
			}
		}
		WWWForm form = new WWWForm();
		form.AddField("jtype","json");
		// Platforms other than Android and iPhone, such as the editor, report "ios".
		if(Application.platform == RuntimePlatform.Android)
		{
			form.AddField("os", "android");
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			form.AddField("os", "ios");
		}
		else
		{
			form.AddField("os", "ios");
		}
		// The form sends category_gb "4", while the GET calls further down send "6".
		form.AddField("category_gb", "4");
		form.AddField("language", "kor");
		form.AddField("email", World.login_AccountID);
		form.AddField("pwd", World.login_Password);	 
		string url = RuntimeServices.op_Addition(World.url_ApiBase, "solverel.auth.user.login");
		
		Debug.Log(RuntimeServices.op_Addition("url : ", url));
		
		WWW www = new WWW(url, form);	
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			print(RuntimeServices.op_Addition("Error www: ", www.error));
			// After a version check that answered (a failed one has gone offline already).
			if (World.bDataRecieve)
				GoToLandingOffline();
		}
		else
		{
			Debug.Log(www.text);
			string jsonString = www.text;
			Dictionary<string, object> dict = new Dictionary<string, object>();
			object parsed = MiniJSON.Json.Deserialize(jsonString);
			if (!(parsed is Dictionary<string, object>))
			{
				parsed = (Dictionary<string, object>) RuntimeServices.Coerce(
					parsed,
					typeof(Dictionary<string, object>));
			}
			dict = (Dictionary<string, object>)parsed;
			string gameData = null;
			Dictionary<string, object> dict_GameData = new Dictionary<string, object>();
			object result = dict["result"];
			if (!(result is Dictionary<string, object>))
			{
				result = (Dictionary<string, object>)RuntimeServices.Coerce(
					result,
					typeof(Dictionary<string, object>));
			}
			dict_GameData = (Dictionary<string, object>)result;
			object ret = dict_GameData["ret"];
			if (!(ret is string))
			{
				ret = (string) RuntimeServices.Coerce(ret, typeof(string));
			}
			gameData = (string)ret;
			if (gameData == "success")
			{
				Dictionary<string, object> dict_GameData2 = new Dictionary<string, object>();
				object data = dict["data"];
				if (!(data is Dictionary<string, object>))
				{
					data = (Dictionary<string, object>)RuntimeServices.Coerce(
						data,
						typeof(Dictionary<string, object>));
				}
				dict_GameData2 = ((Dictionary<string, object>) data);
				// ToString is used so that a numeric or string user_id are both accepted.
				World.userID = dict_GameData2["user_id"].ToString();
				PlayerPrefs.SetString("userID", World.userID);
				object englishLevel = dict_GameData2["english_level"];
				if (!(englishLevel is string))
				{
					englishLevel = (string) RuntimeServices.Coerce(englishLevel, typeof(string));
				}
				gameData = (string)englishLevel;
				// Maps the level string to a number: "lvl1" gives 1, "lvl2" gives 2, anything else
				// is parsed as an integer, so "0" gives 0. A non-numeric value throws
				// FormatException and stops the coroutine before the access token is stored.
				if (gameData == "lvl1")
				{
					World.englishLevel = 1;
				}
				else if (gameData == "lvl2")
				{
					World.englishLevel = 2;
				}
				else
				{
					World.englishLevel = (int.Parse(gameData));
				}
				PlayerPrefs.SetInt("englishLevel", World.englishLevel);
				object accessToken = dict_GameData2["access_token"];
				if (!(accessToken is string))
				{
					accessToken = (string) RuntimeServices.Coerce(accessToken, typeof(string));
				}
				gameData = (string)accessToken;
				// Later calls take this token from World.login_accesstoken, so it must be set
				// before GetEpisodeListData runs.
				World.login_accesstoken = gameData;
				PlayerPrefs.SetString("login_accesstoken", World.login_accesstoken);
				// Passing false makes the list fetch load the landing scene when done, and go
				// offline on a network error.
				GetEpisodeListData(false);
			}
			else if (gameData == "failure")
			{
				// A rejected login goes back to the account scene without showing the server's
				// code.
				Application.LoadLevel("SOLVEREL_Account_Korea");
			}
		}
	}
	
	/// <summary>
	/// Stores the caller's mode, then starts Process_GetData by name, so
	/// StopCoroutine("Process_GetData") can cancel it.
	/// </summary>
	public virtual void GetEpisodeListData(bool _bFromEpisodeList)
	{
		bFromEpisodeList = _bFromEpisodeList;
		StartCoroutine("Process_GetData");
	}
	
	/// <summary>
	/// Fetches the episode list with the access token. It rebuilds World.DoraXmlInfos, mirrors
	/// every entry to PlayerPrefs for offline use, and derives the server episode index and the
	/// current English index.
	/// </summary>
	public virtual IEnumerator Process_GetData()
	{
		int index = 0;
		int count = 0;
		string jtype = "json";
		string os = string.Empty;
		string category_gb = string.Empty;
		string language = string.Empty;
		string access_token = string.Empty;
		if(Application.platform == RuntimePlatform.Android)
		{
			os = "android";
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			os =  "ios";
		}
		else
		{
			os = "ios";
		}
		category_gb = "6";
		language = "kor";
		
		// Values are appended unescaped. The result looks like base +
		// "solverel.episode.getList?jtype=json&os=android&category_gb=6&language=kor&access_token="
		// followed by the token.
		string url = RuntimeServices.op_Addition(World.url_ApiBase, "solverel.episode.getList?");
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("jtype=", jtype));
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&os=", os));
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&category_gb=", category_gb));
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&language=", language));
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&access_token=", World.login_accesstoken));
		
		Debug.Log(RuntimeServices.op_Addition("url : ", url));
		
		WWW www = new WWW(url);	
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			print(RuntimeServices.op_Addition("Error www: ", www.error));
			// At startup; called from the episode list, the list scene stays.
			if (!bFromEpisodeList)
				GoToLandingOffline();
		}
		else
		{
			Debug.Log(www.text);
			string jsonString = www.text;
			Dictionary<string, object> dict = new Dictionary<string, object>();
			object parsed = MiniJSON.Json.Deserialize(jsonString);
			if (!(parsed is Dictionary<string, object>))
			{
				parsed = (Dictionary<string, object>) RuntimeServices.Coerce(
					parsed,
					typeof(Dictionary<string, object>));
			}
			dict = (Dictionary<string, object>)parsed;
			string gameData = null;
			Dictionary<string, object> dict_GameData = new Dictionary<string, object>();
			object result = dict["result"];
			if (!(result is Dictionary<string, object>))
			{
				result = (Dictionary<string, object>)RuntimeServices.Coerce(
					result,
					typeof(Dictionary<string, object>));
			}
			dict_GameData = (Dictionary<string, object>)result;
			object ret = dict_GameData["ret"];
			if (!(ret is string))
			{
				ret = (string) RuntimeServices.Coerce(ret, typeof(string));
			}
			gameData = (string)ret;
			if (gameData == "success")
			{
				// The list is cleared only on a success reply, so an error or a failure reply
				// keeps the previous list.
				World.DoraXmlInfos.Clear();
				Dictionary<string, object> dict_GameData2 = new Dictionary<string, object>();
				object data = dict["data"];
				if (!(data is Dictionary<string, object>))
				{
					data = (Dictionary<string, object>)RuntimeServices.Coerce(
						data,
						typeof(Dictionary<string, object>));
				}
				dict_GameData2 = ((Dictionary<string, object>) data);
				// episode_list_count must arrive as a string, because of the direct cast. It is
				// parsed three times, and the parsed count drives the loop.
				PlayerPrefs.SetInt("infoCount", int.Parse((string)dict_GameData2["episode_list_count"]));
				Debug.Log(RuntimeServices.op_Addition("infoCount: ", int.Parse((string)dict_GameData2["episode_list_count"])));
				// The loop indexes items by position, so a count larger than the items list throws
				// ArgumentOutOfRangeException partway through. Entries already added stay in the
				// list.
				count = (int.Parse((string)dict_GameData2["episode_list_count"]));
				List<object> tempList = dict_GameData2["items"] as List<object>;
				int count_item = 0;
				for (index = 0; index < count; index++)
				{
					Dictionary<string, object> dict_GameData3 = new Dictionary<string, object>();
					object episodeItem = tempList[index];
					if (!(episodeItem is Dictionary<string, object>))
					{
						episodeItem = (Dictionary<string, object>)RuntimeServices.Coerce(
							episodeItem,
							typeof(Dictionary<string, object>));
					}
					dict_GameData3 = ((Dictionary<string, object>) episodeItem);
					World.DoraXmlData info = new World.DoraXmlData();
					// Ids are zero-based: schedule id "3" becomes id 2. Process_BuyEpisode and
					// Process_DownloadComplete add the one back.
					info.id = (int.Parse((string)dict_GameData3["episode_schedule_id"])) - 1;
					info.name = ((string)dict_GameData3["unity_path"]);
					// unity_version is unboxed as a number here, while the English version below
					// is parsed from a string.
					info.version = RuntimeServices.UnboxInt32(dict_GameData3["unity_version"]);
					// enable becomes 0 when enable_flag isn't "y", 1 when enabled and 2 when
					// enabled and free_flag is "y". count_item counts only enabled entries.
					if (RuntimeServices.EqualityOperator(dict_GameData3["enable_flag"], "y"))
					{
						count_item++;
						if (RuntimeServices.EqualityOperator(dict_GameData3["free_flag"], "y"))
						{
							info.enable = 2;
						}
						else
						{
							info.enable = 1;
						}
					}
					else
					{
						info.enable = 0;
					}
					if (RuntimeServices.EqualityOperator(dict_GameData3["user_purchase_flag"], "y"))
					{
						info.buyEpisode = 1;
					}
					else
					{
						info.buyEpisode = 0;
					}
					// Scans the entry's user_data list. Any item whose category_gb is lvl1 or lvl2
					// supplies the English name and version; when both appear, the later item
					// wins.
					IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(dict_GameData3["user_data"] as List<object>);
					while (enumerator.MoveNext())
					{
						object category = enumerator.Current;
						Dictionary<string, object> dict_GameData4 = new Dictionary<string, object>();
						object userDataItem = category;
						if (!(userDataItem is Dictionary<string, object>))
						{
							userDataItem = (Dictionary<string, object>)RuntimeServices.Coerce(
								userDataItem,
								typeof(Dictionary<string, object>));
						}
						dict_GameData4 = ((Dictionary<string, object>)userDataItem);
						UnityRuntimeServices.Update(enumerator, category);
						if (RuntimeServices.EqualityOperator(dict_GameData4["category_gb"], "lvl1") || RuntimeServices.EqualityOperator(dict_GameData4["category_gb"], "lvl2"))
						{
							info.name_English = ((string)dict_GameData4["unity_path"]);
							info.version_English = (int.Parse((string)dict_GameData4["unity_version"]));
						}
					}
					World.DoraXmlInfos.Add(info);
					
					// Storage layout is keyed by id. For id 2 the keys are "2", "2_name",
					// "2_enable", "2_version", "2_name_English", "2_version_English" and
					// "2_buyEpisode". Load_LocalInfos reads key "2" at position 2 to find the id
					// for the other keys.
					PlayerPrefs.SetInt(info.id.ToString(), info.id);
					PlayerPrefs.SetString(info.id.ToString() + "_name", info.name);
					PlayerPrefs.SetInt(info.id.ToString() + "_enable", info.enable);
					PlayerPrefs.SetInt(info.id.ToString() + "_version", info.version);
					PlayerPrefs.SetString(info.id.ToString() + "_name_English", info.name_English);
					PlayerPrefs.SetInt(info.id.ToString() + "_version_English", info.version_English);
					PlayerPrefs.SetInt(info.id.ToString() + "_buyEpisode", info.buyEpisode);
				}
				// The last enabled position: five enabled episodes give 4, and none gives -1.
				World.currentEpisodeIndex_Server = (count_item - 1);
				PlayerPrefs.SetInt("currentEpisodeIndex_Server", World.currentEpisodeIndex_Server);
				List<object> tempList2 = dict_GameData2["user_next_episode"] as List<object>;
				// With no next episode, the English index falls back to the server episode index
				// just stored.
				if (tempList2.Count == 0)
				{
					World.currentEnglishIndex = (World.currentEpisodeIndex_Server);
					PlayerPrefs.SetInt("currentEnglishIndex", World.currentEnglishIndex);
				}
				else
				{
					for (index = 0; index < tempList2.Count; index++)
					{
						Dictionary<string, object> dict_GameData5 = new Dictionary<string, object>();
						object nextEpisodeItem = tempList2[index];
						if (!(nextEpisodeItem is Dictionary<string, object>))
						{
							nextEpisodeItem = (Dictionary<string, object>)RuntimeServices.Coerce(
								nextEpisodeItem,
								typeof(Dictionary<string, object>));
						}
						dict_GameData5 = ((Dictionary<string, object>) nextEpisodeItem);
						if (RuntimeServices.EqualityOperator(dict_GameData5["category_gb"], "lvl1"))
						{
							object unityPath = dict_GameData5["unity_path"];
							if (!(unityPath is string))
							{
								unityPath = (string) RuntimeServices.Coerce(
									unityPath,
									typeof(string));
							}
							World.nextEnglishEpisodeName_01 = ((string)unityPath);
							PlayerPrefs.SetString("nextEnglishEpisodeName_01", World.nextEnglishEpisodeName_01);
							Debug.Log(RuntimeServices.op_Addition(
								"nextEnglishEpisodeName_01 ",
								World.nextEnglishEpisodeName_01));
							object levelOrderNo = dict_GameData5["level_order_no"];
							if (!(levelOrderNo is string))
							{
								levelOrderNo = (string) RuntimeServices.Coerce(
									levelOrderNo,
									typeof(string));
							}
							// level_order_no minus two, so "3" gives 1. When both a lvl1 and a
							// lvl2 entry are present, whichever comes later in the list sets the
							// index.
							World.currentEnglishIndex = (int.Parse((string)levelOrderNo) - 2);
							PlayerPrefs.SetInt("currentEnglishIndex", World.currentEnglishIndex);
						}
						else if (RuntimeServices.EqualityOperator(dict_GameData5["category_gb"], "lvl2"))
						{
							object unityPath = dict_GameData5["unity_path"];
							if (!(unityPath is string))
							{
								unityPath = (string) RuntimeServices.Coerce(
									unityPath,
									typeof(string));
							}
							World.nextEnglishEpisodeName_02 = ((string)unityPath);
							PlayerPrefs.SetString("nextEnglishEpisodeName_02", World.nextEnglishEpisodeName_02);
							Debug.Log(RuntimeServices.op_Addition(
								"nextEnglishEpisodeName_02 ",
								World.nextEnglishEpisodeName_02));
							object levelOrderNo = dict_GameData5["level_order_no"];
							if (!(levelOrderNo is string))
							{
								levelOrderNo = (string) RuntimeServices.Coerce(
									levelOrderNo,
									typeof(string));
							}
							World.currentEnglishIndex = (int.Parse((string)levelOrderNo) - 2);
							PlayerPrefs.SetInt("currentEnglishIndex", World.currentEnglishIndex);
						}
					}
				}
				// The mode is read only now, after the reply, so it reflects the latest
				// GetEpisodeListData call.
				if (bFromEpisodeList)
				{
					// FindWithTag returns null when no object has the tag, so the message is only
					// sent when one exists.
					UnityEngine.GameObject GameController = GameObject.FindWithTag("GameController");
					if(GameController != null)
						GameController.SendMessage("RecieveGetEpisodeListData", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					// Startup path: the landing scene loads only after a success reply. A failure
					// reply shows a popup and stays on the current scene.
					Application.LoadLevel("SOLVEREL_Landing_Korea");
				}
			}
			else if (gameData == "failure")
			{
				object code = dict_GameData["code"];
				if (!(code is string))
				{
					code = (string) RuntimeServices.Coerce(code, typeof(string));
				}
				gameData = (string)code;
				gameObject.SendMessage("NetworkMessagePopUp", gameData, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// StartCoroutine runs Process_BuyEpisode up to its first yield before returning, so the index
	/// is read immediately and a later SetBuyEpisode call won't change this request.
	/// </summary>
	public virtual void SetBuyEpisode(int index)
	{
		index_Episode = index;
		StartCoroutine("Process_BuyEpisode");
	}
	
	/// <summary>
	/// Records a purchase of the episode at index_Episode on the server. A success reply is only
	/// logged, so the episode's buyEpisode flag changes locally only at the next list fetch.
	/// </summary>
	public virtual IEnumerator Process_BuyEpisode()
	{
		string jtype = "json";
		string os = string.Empty;
		string category_gb = string.Empty;
		string language = string.Empty;
		string episode_schedule_id = (index_Episode + 1).ToString();
		if(Application.platform == RuntimePlatform.Android)
		{
			os = "android";
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			os =  "ios";
		}
		else
		{
			os = "ios";
		}
		category_gb = "6";
		language = "kor";
		// Pipe-separated record in parentheses: the current time formatted as yyyyMMddhh, then
		// user id, os, language, category "6", schedule id and World.purchasekey. The form below
		// sends category_gb "4".
		string purchase_info = 
			"(" +
				DateTime.Now.ToString("yyyyMMddhh") + 
				"|" + 
				World.userID + 
				"|" + 
				os + 
				"|" + 
				language + 
				"|" + 
				category_gb + 
				"|" + 
				episode_schedule_id + 
				"|" + 
				World.purchasekey +
			")";
		
		Debug.Log(purchase_info);
		
		WWWForm form = new WWWForm();
		form.AddField("jtype","json");
		if(Application.platform == RuntimePlatform.Android)
		{
			form.AddField("os", "android");
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			form.AddField("os", "ios");
		}
		else
		{
			form.AddField("os", "ios");
		}
		form.AddField("category_gb", "4");
		form.AddField("language", "kor");
		form.AddField("access_token", World.login_accesstoken);
		form.AddField("episode_schedule_id", episode_schedule_id);
		form.AddField("purchase_info", purchase_info);
		string url = RuntimeServices.op_Addition(World.url_ApiBase, "solverel.user.episode.purchase.input");
		
		Debug.Log(RuntimeServices.op_Addition("url : ", url));
		
		WWW www = new WWW(url, form);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			print(RuntimeServices.op_Addition("Error www: ", www.error));
		}
		else
		{
			Debug.Log(www.text);
			string jsonString = www.text;
			Dictionary<string, object> dict = new Dictionary<string, object>();
			object parsed = MiniJSON.Json.Deserialize(jsonString);
			if (!(parsed is Dictionary<string, object>))
			{
				parsed = (Dictionary<string, object>) RuntimeServices.Coerce(
					parsed,
					typeof(Dictionary<string, object>));
			}
			dict = (Dictionary<string, object>)parsed;
			string gameData = null;
			Dictionary<string, object> dict_GameData = new Dictionary<string, object>();
			object result = dict["result"];
			if (!(result is Dictionary<string, object>))
			{
				result = (Dictionary<string, object>) RuntimeServices.Coerce(
					result,
					typeof(Dictionary<string, object>));
			}
			dict_GameData = (Dictionary<string, object>)result;
			object ret = dict_GameData["ret"];
			if (!(ret is string))
			{
				ret = (string) RuntimeServices.Coerce(ret, typeof(string));
			}
			gameData = (string)ret;
			// Success only logs the server message; no local state is changed.
			if (gameData == "success")
			{
				Debug.Log("Process_BuyEpisode ");
				Debug.Log(dict_GameData["message"]);
			}
			else if (gameData == "failure")
			{
				// Failure codes go to the same popup receiver as in the other requests.
				object code = dict_GameData["code"];
				if (!(code is string))
				{
					code = (string) RuntimeServices.Coerce(code, typeof(string));
				}
				gameData = (string)code;
				gameObject.SendMessage("NetworkMessagePopUp", gameData, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Stores the index only, starting no request. Process_DownloadComplete reads it, so this must
	/// be called before SetDownloadComplete.
	/// </summary>
	public virtual void SetEpisodeIndex(int index)
	{
		index_Episode = index;
	}
	
	/// <summary>
	/// A null name is ignored, but an empty string is still sent. The index from SetEpisodeIndex or
	/// SetBuyEpisode is paired with this name.
	/// </summary>
	public virtual void SetDownloadComplete(string name)
	{
		Debug.Log(RuntimeServices.op_Addition("SetDownloadComplete ", name));
		if (name == null)
		{
			return;
		}
		name_Episode = name;
		StartCoroutine("Process_DownloadComplete");
	}
	
	/// <summary>
	/// Reports a finished download of the episode at index_Episode, under name_Episode, through a
	/// GET query. Both values are copied into the URL before the first yield. Success only logs the
	/// reply.
	/// </summary>
	public virtual IEnumerator Process_DownloadComplete()
	{
		int index = 0;
		int count = 0;
		string jtype = "json";
		string os = string.Empty;
		string category_gb = string.Empty;
		string language = string.Empty;
		string access_token = string.Empty;
		string episode_schedule_id = (index_Episode + 1).ToString();
		if(Application.platform == RuntimePlatform.Android)
		{
			os = "android";
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			os =  "ios";
		}
		else
		{
			os = "ios";
		}
		category_gb = "6";
		language = "kor";
		
		string url = RuntimeServices.op_Addition(World.url_ApiBase, "solverel.episode.download.complete?");
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("jtype=", jtype));
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&os=", os));
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&category_gb=", category_gb));
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&language=", language));
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&access_token=", World.login_accesstoken));
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&episode_schedule_id=", episode_schedule_id));
		// The name is appended unescaped as the last query parameter.
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&episode_name=", name_Episode));
		
		Debug.Log(RuntimeServices.op_Addition("url : ", url));
		
		WWW www = new WWW(url);	
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			print(RuntimeServices.op_Addition("Error www: ", www.error));
		}
		else
		{
			Debug.Log(www.text);
			string jsonString = www.text;
			Dictionary<string, object> dict = new Dictionary<string, object>();
			object parsed = MiniJSON.Json.Deserialize(jsonString);
			if (!(parsed is Dictionary<string, object>))
			{
				parsed = (Dictionary<string, object>) RuntimeServices.Coerce(
					parsed,
					typeof(Dictionary<string, object>));
			}
			dict = (Dictionary<string, object>)parsed;
			string gameData = null;
			Dictionary<string, object> dict_GameData = new Dictionary<string, object>();
			object result = dict["result"];
			if (!(result is Dictionary<string, object>))
			{
				result = (Dictionary<string, object>)RuntimeServices.Coerce(
					result,
					typeof(Dictionary<string, object>));
			}
			dict_GameData = (Dictionary<string, object>)result;
			object ret = dict_GameData["ret"];
			if (!(ret is string))
			{
				ret = (string) RuntimeServices.Coerce(ret, typeof(string));
			}
			gameData = (string)ret;
			if (gameData == "success")
			{
				Debug.Log("Process_DownloadComplete ");
				Debug.Log(dict_GameData["message"]);
			}
			else if (gameData == "failure")
			{
				object code = dict_GameData["code"];
				if (!(code is string))
				{
					code = (string) RuntimeServices.Coerce(code, typeof(string));
				}
				gameData = (string)code;
				gameObject.SendMessage("NetworkMessagePopUp", gameData, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Starts Process_EnglishLevel by name. It sends the current World.englishLevel, so that value
	/// must be set first.
	/// </summary>
	public virtual void SetEnglishLevel()
	{
		StartCoroutine("Process_EnglishLevel");
	}
	
	/// <summary>
	/// Sends the chosen English level to the server, mapping 1 to "lvl1" and 2 to "lvl2", the
	/// reverse of the login parsing. Any other level, such as 0, sends an empty english_level.
	/// Success only logs.
	/// </summary>
	public virtual IEnumerator Process_EnglishLevel()
	{
		string jtype = "json";
		string os = string.Empty;
		string category_gb = string.Empty;
		string language = string.Empty;
		string english_level = string.Empty;
		if(Application.platform == RuntimePlatform.Android)
		{
			os = "android";
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			os =  "ios";
		}
		else
		{
			os = "ios";
		}
		category_gb = "6";
		language = "kor";
		if (World.englishLevel == 1)
		{
			english_level = "lvl1";
		}
		else if (World.englishLevel == 2)
		{
			english_level = "lvl2";
		}
		string url = RuntimeServices.op_Addition(World.url_ApiBase, "solverel.user.episode.level.select?");
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("jtype=", jtype));
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&os=", os));
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&category_gb=", category_gb));
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&language=", language));
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&access_token=", World.login_accesstoken));
		url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&english_level=", english_level));
		
		Debug.Log(RuntimeServices.op_Addition("url : ", url));
		
		WWW www = new WWW(url);	
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			print(RuntimeServices.op_Addition("Error www: ", www.error));
		}
		else
		{
			Debug.Log(www.text);
			string jsonString = www.text;
			Dictionary<string, object> dict = new Dictionary<string, object>();
			object parsed = MiniJSON.Json.Deserialize(jsonString);
			if (!(parsed is Dictionary<string, object>))
			{
				parsed = (Dictionary<string, object>) RuntimeServices.Coerce(
					parsed,
					typeof(Dictionary<string, object>));
			}
			dict = (Dictionary<string, object>)parsed;
			string gameData = null;
			Dictionary<string, object> dict_GameData = new Dictionary<string, object>();
			object result = dict["result"];
			if (!(result is Dictionary<string, object>))
			{
				result = (Dictionary<string, object>) RuntimeServices.Coerce(
					result,
					typeof(Dictionary<string, object>));
			}
			dict_GameData = (Dictionary<string, object>)result;
			object ret = dict_GameData["ret"];
			if (!(ret is string))
			{
				ret = (string) RuntimeServices.Coerce(ret, typeof(string));
			}
			gameData = (string)ret;
			if (gameData == "success")
			{
				Debug.Log("Process_EnglishLevel ");
				Debug.Log(dict_GameData["message"]);
			}
			else if (gameData == "failure")
			{
				object code = dict_GameData["code"];
				if (!(code is string))
				{
					code = (string) RuntimeServices.Coerce(code, typeof(string));
				}
				gameData = (string)code;
				gameObject.SendMessage("NetworkMessagePopUp", gameData, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Stores the new password and starts the change request. The saved login keeps the old
	/// password until the server accepts the change.
	/// </summary>
	public virtual void ModifyPassword(string name)
	{
		password = name;
		StartCoroutine("Process_ModifyPassword");
	}
	
	public virtual IEnumerator Process_ModifyPassword()
	{
		WWWForm form = new WWWForm();
		form.AddField("jtype","json");
		form.AddField("access_token", World.login_accesstoken);
		if(Application.platform == RuntimePlatform.Android)
		{
			form.AddField("os", "android");
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			form.AddField("os", "ios");
		}
		else
		{
			form.AddField("os", "ios");
		}
		form.AddField("category_gb", "4");
		form.AddField("language", "kor");
		form.AddField("email", World.login_AccountID);
		// The same value goes into both pwd and re_pwd, so the confirmation field always matches.
		form.AddField("pwd", password);
		form.AddField("re_pwd", password);
		string url = RuntimeServices.op_Addition(World.url_ApiBase, "solverel.auth.user.modifyPassword");
		
		Debug.Log(RuntimeServices.op_Addition("url : ", url));
		
		WWW www = new WWW(url, form);	
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			print(RuntimeServices.op_Addition("Error www: ", www.error));
		}
		else
		{
			Debug.Log(www.text);
			string jsonString = www.text;
			Dictionary<string, object> dict = new Dictionary<string, object>();
			object parsed = MiniJSON.Json.Deserialize(jsonString);
			if (!(parsed is Dictionary<string, object>))
			{
				parsed = (Dictionary<string, object>) RuntimeServices.Coerce(
					parsed,
					typeof(Dictionary<string, object>));
			}
			dict = (Dictionary<string, object>)parsed;
			string gameData = null;
			Dictionary<string, object> dict_GameData = new Dictionary<string, object>();
			object result = dict["result"];
			if (!(result is Dictionary<string, object>))
			{
				result = (Dictionary<string, object>) RuntimeServices.Coerce(
					result,
					typeof(Dictionary<string, object>));
			}
			dict_GameData = (Dictionary<string, object>)result;
			object ret = dict_GameData["ret"];
			if (!(ret is string))
			{
				ret = (string) RuntimeServices.Coerce(ret, typeof(string));
			}
			gameData = (string)ret;
			if (gameData == "success")
			{	
				Debug.Log("Process_ModifyPassword ");
				Debug.Log(dict_GameData["message"]);
				// The saved credentials are updated only after a success reply, so the next
				// startup login uses the new password.
				World.login_Password = password;
				PlayerPrefs.SetString("login_Password", password);
				gameObject.SendMessage("NoticeMessagePopUp", "Your password has been changed.", SendMessageOptions.DontRequireReceiver);
			}
			else if (gameData == "failure")
			{
				object code = dict_GameData["code"];
				if (!(code is string))
				{
					code = (string) RuntimeServices.Coerce(code, typeof(string));
				}
				gameData = (string)code;
				gameObject.SendMessage("NetworkMessagePopUp", gameData, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Stores the address and starts a request that asks the server to email a new password.
	/// </summary>
	public virtual void SendEmail(string name)
	{
		email = name;
		StartCoroutine("Process_SendEmail");
	}
	
	public virtual IEnumerator Process_SendEmail()
	{
		WWWForm form = new WWWForm();
		form.AddField("jtype","json");
		if(Application.platform == RuntimePlatform.Android)
		{
			form.AddField("os", "android");
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			form.AddField("os", "ios");
		}
		else
		{
			form.AddField("os", "ios");
		}
		form.AddField("category_gb", "4");
		form.AddField("language", "kor");
		form.AddField("email", email);
		string url = RuntimeServices.op_Addition(World.url_ApiBase, "solverel.auth.user.sendPassword");
		
		Debug.Log(RuntimeServices.op_Addition("url : ", url));
		
		WWW www = new WWW(url, form);		
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			print(RuntimeServices.op_Addition("Error www: ", www.error));
		}
		else
		{
			Debug.Log(www.text);
			string jsonString = www.text;
			Dictionary<string, object> dict = new Dictionary<string, object>();
			object parsed = MiniJSON.Json.Deserialize(jsonString);
			if (!(parsed is Dictionary<string, object>))
			{
				parsed = (Dictionary<string, object>) RuntimeServices.Coerce(
					parsed,
					typeof(Dictionary<string, object>));
			}
			dict = (Dictionary<string, object>)parsed;
			string gameData = null;
			Dictionary<string, object> dict_GameData = new Dictionary<string, object>();
			object result = dict["result"];
			if (!(result is Dictionary<string, object>))
			{
				result = (Dictionary<string, object>) RuntimeServices.Coerce(
					result,
					typeof(Dictionary<string, object>));
			}
			dict_GameData = (Dictionary<string, object>)result;
			object ret = dict_GameData["ret"];
			if (!(ret is string))
			{
				ret = (string) RuntimeServices.Coerce(ret, typeof(string));
			}
			gameData = (string)ret;
			if (gameData == "success")
			{	
				Debug.Log("Process_SendEmail ");
				Debug.Log(dict_GameData["message"]);
				// The user is told to log in with the emailed password; nothing is stored locally,
				// so the saved password stays unchanged.
				gameObject.SendMessage("NoticeMessagePopUp", "You will receive a new password via e-mail.\n Log in with your new password first,\nthen you can change password.", SendMessageOptions.DontRequireReceiver);
			}
			else if (gameData == "failure")
			{
				object code = dict_GameData["code"];
				if (!(code is string))
				{
					code = (string) RuntimeServices.Coerce(code, typeof(string));
				}
				gameData = (string)code;
				gameObject.SendMessage("NetworkMessagePopUp", gameData, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public virtual void Login()
	{
	}
	
	public virtual void SetEpisodeName(string epname)
	{
		episodeName = epname;
	}
	
	/// <summary>
	/// Logs the action, stores it in userAct and starts Process_Log by name.
	/// </summary>
	public virtual void SendLog(string useract)
	{
		Debug.Log(RuntimeServices.op_Addition("SendLog : ", useract));
		userAct = useract;
		StartCoroutine("Process_Log");
	}
	
	public virtual IEnumerator Process_Log()
	{
		yield return null;
	}
	
	/// <summary>
	/// Rebuilds World.DoraXmlInfos from PlayerPrefs without the network. With no saved count it
	/// reads 6 positions. Each position finds its id under key "i", falling back to i, and missing
	/// fields default to disabled, version 1, empty names and not bought.
	/// </summary>
	private void Load_LocalInfos()
	{
		World.DoraXmlData info = null;
		int infoCount = PlayerPrefs.GetInt("infoCount", 6);
		World.DoraXmlInfos.Clear();
		for (int i = 0; i < infoCount; i++)
		{
			info = new World.DoraXmlData();
			info.id = PlayerPrefs.GetInt(i.ToString(), i);
			info.name = PlayerPrefs.GetString(info.id.ToString() + "_name", string.Empty);
			info.enable = PlayerPrefs.GetInt(info.id.ToString() + "_enable", 0);
			info.version = PlayerPrefs.GetInt(info.id.ToString() + "_version", 1);
			info.name_English = PlayerPrefs.GetString(info.id.ToString() + "_name_English", string.Empty);
			info.version_English = PlayerPrefs.GetInt(info.id.ToString() + "_version_English", 1);
			info.buyEpisode = PlayerPrefs.GetInt(info.id.ToString() + "_buyEpisode", 0);			
			World.DoraXmlInfos.Add(info);
		}
	}
	
	// Offline, as after a failed version check: the saved progress and list, then the landing scene.
	private void GoToLandingOffline()
	{
		// Unlike the version check's error branch, this does not restore
		// World.bundleVersion_Server.
		World.currentEpisodeIndex = PlayerPrefs.GetInt("currentEpisodeIndex", 0);
		World.currentEpisodeIndex_Server = PlayerPrefs.GetInt("currentEpisodeIndex_Server", 0);
		World.currentEnglishIndex = PlayerPrefs.GetInt("currentEnglishIndex", 0);
		World.englishLevel = PlayerPrefs.GetInt("englishLevel", 0);
		Load_LocalInfos();
		Application.LoadLevel("SOLVEREL_Landing_Korea");
	}
	
	/// <summary>
	/// Rebuilds World.DoraXmlEnglishPackageInfos from keys "englishPackageInfo&lt;i&gt;", "_name01"
	/// and "_name02". With no saved count it builds 6 positions.
	/// </summary>
	private void Load_LocalEnglishPackageInfos()
	{
		World.DoraXmlEnglishPackageData info = null;
		int infoCount = PlayerPrefs.GetInt("englishPackageInfoCount", 6);
		World.DoraXmlEnglishPackageInfos.Clear();
		for (int i = 0; i < infoCount; i++)
		{
			info = new World.DoraXmlEnglishPackageData();
			info.id = PlayerPrefs.GetInt("englishPackageInfo" + i.ToString(), i);
			// Positions 0 to 5 each have their own pair of built-in names, used only when the
			// saved key is absent. Positions from 6 up keep whatever names a new package object
			// starts with.
			if(i == 0)
			{
				info.englishEpisodeName_Level1 = PlayerPrefs.GetString("englishPackageInfo" + i.ToString() + "_name01", "episode_e101_w4");
				info.englishEpisodeName_Level2 = PlayerPrefs.GetString("englishPackageInfo" + i.ToString() + "_name02", "episode_e201_w1");
			}
			else if(i == 1)
			{
				info.englishEpisodeName_Level1 = PlayerPrefs.GetString("englishPackageInfo" + i.ToString() + "_name01", "episode_e101_w1");
				info.englishEpisodeName_Level2 = PlayerPrefs.GetString("englishPackageInfo" + i.ToString() + "_name02", "episode_e201_w2");
			}
			else if(i == 2)
			{
				info.englishEpisodeName_Level1 = PlayerPrefs.GetString("englishPackageInfo" + i.ToString() + "_name01", "episode_e101_w3");
				info.englishEpisodeName_Level2 = PlayerPrefs.GetString("englishPackageInfo" + i.ToString() + "_name02", "episode_e201_w3");
			}
			else if(i == 3)
			{
				info.englishEpisodeName_Level1 = PlayerPrefs.GetString("englishPackageInfo" + i.ToString() + "_name01", "episode_e101_w2");
				info.englishEpisodeName_Level2 = PlayerPrefs.GetString("englishPackageInfo" + i.ToString() + "_name02", "episode_e201_w4");
			}
			else if(i == 4)
			{
				info.englishEpisodeName_Level1 = PlayerPrefs.GetString("englishPackageInfo" + i.ToString() + "_name01", "episode_e102_w1");
				info.englishEpisodeName_Level2 = PlayerPrefs.GetString("englishPackageInfo" + i.ToString() + "_name02", "episode_e202_w1");
			}
			else if(i == 5)
			{
				info.englishEpisodeName_Level1 = PlayerPrefs.GetString("englishPackageInfo" + i.ToString() + "_name01", "episode_e102_w2");
				info.englishEpisodeName_Level2 = PlayerPrefs.GetString("englishPackageInfo" + i.ToString() + "_name02", "episode_e202_w2");
			}
			World.DoraXmlEnglishPackageInfos.Add(info);
		}
	}
	
	public virtual void Main()
	{
	}
}
