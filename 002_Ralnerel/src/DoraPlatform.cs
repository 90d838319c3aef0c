using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Ralnerel;

/// <summary>
/// Entry to the platform layer: the account, app, localize, popup and table-data managers, and requests
/// to the game server (PostRequest). Its state lives on a hidden object kept across scenes, made on
/// first use, together with the app context (RalnerelApplicationContext) that holds the account, the
/// device services and the language.
/// </summary>
public static class DoraPlatform
{
    private static Host host;

    private static Host GetHost()
    {
        if (host == null)
        {
            RalnerelApplicationContext.Init();
            GameObject go = new GameObject("DoraPlatform");
            UnityEngine.Object.DontDestroyOnLoad(go);
            host = go.AddComponent<Host>();
        }
        return host;
    }

    public static RalnerelAccountManager GetAccountManager()
    {
        GetHost();
        return RalnerelApplicationContext.GetConext().GetAccountManager();
    }

    public static AppManager GetAppManager()
    {
        return GetHost().appManager;
    }

    public static LocalizeManager GetLocalizeManager()
    {
        return GetHost().localizeManager;
    }

    public static PopupManager GetPopupManager()
    {
        return GetHost().popupManager;
    }

    public static TableData GetTableData()
    {
        return GetHost().tableData;
    }

    /// <summary>
    /// Posts the request to the game server's API (World.url_ApiBase) for the signed-in member (World's
    /// access token); the request's callback gets the answer.
    /// </summary>
    public static void PostRequest(ApiRequestSecession request)
    {
        GetHost().StartCoroutine(Post(request));
    }

    private static IEnumerator Post(ApiRequestSecession request)
    {
        WWWForm form = request.GetForm();
        form.AddField("access_token", World.login_accesstoken);
        WWW www = new WWW(World.url_ApiBase + ApiRequestSecession.API, form);
        yield return www;

        ApiResultData result = new ApiResultData(www.error, string.IsNullOrEmpty(www.error) ? www.text : null);
        www.Dispose();
        request.callback(result);
    }

    /// <summary>
    /// Holds the managers and runs the platform's coroutines.
    /// </summary>
    public class Host : MonoBehaviour
    {
        public AppManager appManager = new AppManager();
        public LocalizeManager localizeManager = new LocalizeManager();
        public PopupManager popupManager = new PopupManager();
        public TableData tableData = new TableData();
    }

    /// <summary>
    /// The scenes of the app and the platform's clock.
    /// </summary>
    public class AppManager
    {
        public string mainSceneName = "SOLVEREL_Main";
        public string reportSceneName = "SOLVEREL_Report";

        private PlatformDateTime platformDateTime = new PlatformDateTime();

        public bool IsMainScene()
        {
            return Application.loadedLevelName == mainSceneName;
        }

        public bool IsReportScene()
        {
            return Application.loadedLevelName == reportSceneName;
        }

        public PlatformDateTime GetPlatformDateTime()
        {
            return platformDateTime;
        }
    }

    /// <summary>
    /// The date and time the platform goes by (the device's local time).
    /// </summary>
    public class PlatformDateTime
    {
        public DateTime GetDateTime()
        {
            return DateTime.Now;
        }
    }

    /// <summary>
    /// Localized strings by id, from Data/localize.tsv (shipped inside the assembly): a line per id, one
    /// column per language as named in the first line. The app's language (the context's service
    /// environments) picks the column; an id missing in it falls back to English, then to the id itself.
    /// </summary>
    public class LocalizeManager
    {
        private Dictionary<string, Dictionary<string, string>> strings;

        public string ReturnId(string id)
        {
            if (strings == null)
            {
                strings = Load();
            }
            string language = RalnerelApplicationContext.GetConext().GetServiceEnvironments().language;
            string text;
            if (strings.ContainsKey(language) && strings[language].TryGetValue(id, out text) && text != "")
            {
                return text;
            }
            if (strings["en"].TryGetValue(id, out text))
            {
                return text;
            }
            return id;
        }

        private static Dictionary<string, Dictionary<string, string>> Load()
        {
            var table = new Dictionary<string, Dictionary<string, string>>();
            using (Stream stream = typeof(DoraPlatform).Assembly.GetManifestResourceStream("localize.tsv"))
            using (StreamReader reader = new StreamReader(stream))
            {
                string[] languages = reader.ReadLine().Split('\t');
                for (int i = 1; i < languages.Length; i++)
                {
                    table[languages[i]] = new Dictionary<string, string>();
                }
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] cells = line.Split('\t');
                    for (int i = 1; i < cells.Length && i < languages.Length; i++)
                    {
                        table[languages[i]][cells[0]] = cells[i].Replace("\\n", "\n");
                    }
                }
            }
            return table;
        }
    }

    /// <summary>
    /// The platform's popups: ordinary popups, full-page modals and the alert.
    /// </summary>
    public class PopupManager
    {
        private PopupController popupController = new PopupController();
        private PopupController pageModalController = new PopupController();
        private AlertController alertController = new AlertController();

        public PopupController GetPopupController()
        {
            return popupController;
        }

        public PopupController GetPageModalController()
        {
            return pageModalController;
        }

        public AlertController GetAlertController()
        {
            return alertController;
        }

        /// <summary>
        /// Shows the alert, made once from the prefab Resources "Popup/Popup_Alert".
        /// </summary>
        public class AlertController
        {
            private PopupAlert alert;

            /// <summary>
            /// modal: the alert covers the screen with its dim background (the prefab's dim object).
            /// </summary>
            public PopupAlert Show(bool modal)
            {
                if (alert == null)
                {
                    alert = PopupController.Make("Popup_Alert").GetComponent<PopupAlert>();
                }
                alert.ShowView();
                alert.dim.SetActive(modal);
                return alert;
            }

            public static void NetworkErrorAlertPopup()
            {
                LocalizeManager localize = GetLocalizeManager();
                GetPopupManager().GetAlertController().Show(true).ResetView(localize.ReturnId("alert_network_error"), localize.ReturnId("btn_confirm"), null);
            }
        }
    }

    /// <summary>
    /// Shows popups by name. Each is made once from its prefab, Resources "Popup/&lt;name&gt;", and kept
    /// with the platform across scenes.
    /// </summary>
    public class PopupController
    {
        private Dictionary<string, PopupUIView> popups = new Dictionary<string, PopupUIView>();

        /// <summary>
        /// Shows the popup and fills it (ShowView, then ResetView). closeOthers: the other popups this
        /// controller shows are closed first.
        /// </summary>
        public PopupUIView Show(string popupName, bool closeOthers)
        {
            if (closeOthers)
            {
                foreach (PopupUIView other in popups.Values)
                {
                    if (other != null && other.gameObject.activeSelf)
                    {
                        other.CloseView();
                    }
                }
            }
            PopupUIView popup;
            if (!popups.TryGetValue(popupName, out popup) || popup == null)
            {
                popup = Make(popupName).GetComponent<PopupUIView>();
                popups[popupName] = popup;
            }
            popup.ShowView();
            popup.ResetView();
            return popup;
        }

        internal static GameObject Make(string popupName)
        {
            GameObject prefab = Resources.Load("Popup/" + popupName) as GameObject;
            GameObject popup = UnityEngine.Object.Instantiate(prefab);
            popup.name = popupName;
            popup.transform.parent = GetHost().transform;
            return popup;
        }
    }

    /// <summary>
    /// Data tables the platform keeps for the run.
    /// </summary>
    public class TableData
    {
        private LeadDownloadDataController leadDownloadDataController = new LeadDownloadDataController();

        public LeadDownloadDataController GetLeadDownloadDataController()
        {
            return leadDownloadDataController;
        }
    }
}
