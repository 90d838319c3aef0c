// The platform layer (app context, DoraPlatform and its popups) and the popups built on it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Ralnerel;
using Ralnerel.Util;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the popup prefabs it needs in code, registers them as resources, drives them
/// through the platform's popup controllers, advances engine frames, and then checks the scene,
/// player prefs, the log and the sounds that were played.
/// </summary>
public class PlatformTests
{
	// A child object holding a UILabel, as a popup prefab has its labels.
	static UILabel Label(GameObject parent, string name)
	{
		var go = new GameObject(name);
		// The label is parented under the popup object, so it is destroyed and deactivated
		// together with that popup.
		go.transform.parent = parent.transform;
		return go.AddComponent<UILabel>();
	}

	static GameObject Child(GameObject parent, string name, Vector3 pos, bool collider = false)
	{
		// With collider set, the object comes from Scene.Box so that Scene.Tap can hit it; the
		// position is assigned after parenting, so pos is a world position.
		var go = collider ? Scene.Box(name, pos, parent.transform) : new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.position = pos;
		return go;
	}

	// Registers an inactive prefab under Resources "Popup/<name>", as the platform's popups are shipped.
	static T Prefab<T>(string name) where T : Component
	{
		var go = new GameObject(name);
		// The object is deactivated before it is registered and before the component is added,
		// which matches a prefab that ships inactive.
		go.SetActive(false);
		Resources.Register("Popup/" + name, go);
		return go.AddComponent<T>();
	}

	static void Sounds()
	{
		// Registers a clip for every SoundName so that any sound lookup by name finds one; 4410
		// mono samples at 44100 Hz last 0.1 s.
		foreach (string s in Enum.GetNames(typeof(RALNERELSoundPlayer.SoundName)))
			Resources.Register("Sound/" + s, AudioClip.Create(s, 4410, 1, 44100, false));
	}

	static PopupKidsLock KidsLockPrefab()
	{
		PopupKidsLock p = Prefab<PopupKidsLock>("Popup_KidsLock_s2");
		p.labelCount = Label(p.gameObject, "count");
		p.labelColor = Label(p.gameObject, "color");
		// The three buttons sit at x = -2, 0 and 2 (i * 2 - 2 for i = 0, 1, 2), so taps never
		// overlap. Their order red, green, purple is the order job_kidslock uses to name the
		// colour at nColorIndex.
		p.objColorArray = new[] { "btn_red", "btn_green", "btn_purple" }.Select((n, i) =>
		{
			GameObject b = Child(p.gameObject, n, new Vector3(i * 2 - 2, 0, 0), true);
			// The pressed child shares its button's position and marks the pressed state that
			// kidslock_wrong_colour_closes_without_callback checks.
			b.AddComponent<KidsLockComponent>().objPressed = Child(b, "pressed", b.transform.position);
			return b;
		}).ToArray();
		return p;
	}

	static PopupAlert AlertPrefab()
	{
		PopupAlert a = Prefab<PopupAlert>("Popup_Alert");
		a.labelMessage = Label(a.gameObject, "msg");
		a.labelButton = Label(a.gameObject, "btn");
		a.dim = Child(a.gameObject, "dim", Vector3.zero);
		return a;
	}

	static void Run(Func<bool> until, int frames = 300)
	{
		// until is checked before every step, so a condition that already holds costs no frames;
		// when the frame limit runs out the loop simply ends and the caller's asserts decide.
		for (int i = 0; i < frames && !until(); i++) Engine.Step();
	}

	static void Fresh()
	{
		Scene.Fresh();
		Scene.MainCamera();
		Sounds();
	}

	[Fact]
	public void job_app_context()
	{
		Scene.Fresh();
		// Clears the private static instance through reflection, so that Init builds a new context
		// even if an earlier test already made one.
		typeof(RalnerelApplicationContext).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		RalnerelApplicationContext.Init();
		RalnerelApplicationContext context = RalnerelApplicationContext.GetConext();
		// A second Init must hand back the same context, and Assert.Single below proves that each
		// setup step was logged only once, not repeated.
		RalnerelApplicationContext.Init();
		Assert.Same(context, RalnerelApplicationContext.GetConext());
		foreach (string s in new[] { "WebviewPlugin created", "GoogleLoginHelper bound", "TapjoyLog.Init", "FBLog.Init", "GoogleBilling.Init" })
			Assert.Single(Engine.Log, l => l.Contains(s));
		Assert.True(context.native.api.IsNetworkAccess());
		Assert.True(context.GetAccountManager().IsGuestIdMember());
		// A fresh context with no stored member becomes a guest whose id is "guest_" followed by
		// the device identifier.
		Assert.Equal("guest_" + SystemInfo.deviceUniqueIdentifier, PlayerPrefs.GetString("ralnerel_member_id"));
		Assert.Equal("en", context.GetServiceEnvironments().language);
		RalnerelApplicationContext.AppQuit();
		Assert.True(Scene.Logged("DisableSoftKey.DisableNavUI"));
		Assert.True(Application.QuitRequested);
		Scene.NoErrors();
	}

	static PopupKidsLock ShowKidsLock(KidsLockType type, Action<bool> callback)
	{
		KidsLockPrefab();
		var popup = (PopupKidsLock)DoraPlatform.GetPopupManager().GetPopupController().Show("Popup_KidsLock_s2", false);
		// The lambda wraps callback so the popup receives its own delegate.
		popup.ResetView(type, r => callback(r));
		return popup;
	}

	[Fact]
	public void job_kidslock()
	{
		Fresh();
		int calls = 0;
		// calls only counts true results, so calls == 1 proves that the gate reported success.
		PopupKidsLock popup = ShowKidsLock(KidsLockType.PARENT, r => { if (r) calls++; });
		// nColorIndex picks the target colour; the label names it with the same red, green, purple
		// order used by KidsLockPrefab.
		string colour = new[] { "red", "green", "purple" }[popup.nColorIndex];
		Assert.Equal("Grown-ups only! Tap the " + colour + " button.", popup.labelColor.text);
		Scene.Tap(popup.objColorArray[popup.nColorIndex]);
		// Timeline after the correct tap: at 0.55 s the countdown shows "3", at 1.25 s it shows
		// "2" with no callback yet, and by 2.75 s the callback has run once and the popup has
		// closed.
		Engine.Run(0.55f);
		Assert.True(popup.labelCount.gameObject.activeSelf);
		Assert.Equal("3", popup.labelCount.text);
		Assert.True(Scene.Logged("GA event un_par_start"));
		Engine.Run(0.7f);
		Assert.Equal("2", popup.labelCount.text);
		Assert.Equal(0, calls);
		Engine.Run(1.5f);
		Assert.Equal(1, calls);
		Assert.False(popup.gameObject.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void kidslock_wrong_colour_closes_without_callback()
	{
		Fresh();
		int calls = 0;
		PopupKidsLock popup = ShowKidsLock(KidsLockType.PRODUCT, r => calls++);
		// (nColorIndex + 1) % 3 always picks a different button; for example, index 2 wraps to 0.
		GameObject wrong = popup.objColorArray[(popup.nColorIndex + 1) % 3];
		Scene.Tap(wrong);
		// The pressed marker appears at once on a wrong tap and is hidden again when the popup
		// closes.
		Assert.True(wrong.GetComponent<KidsLockComponent>().objPressed.activeSelf);
		Engine.Run(3f);
		Assert.Equal(0, calls);
		Assert.False(popup.gameObject.activeSelf);
		Assert.False(wrong.GetComponent<KidsLockComponent>().objPressed.activeSelf);
		Assert.False(Scene.Logged("GA event"));
		Scene.NoErrors();
	}

	static PopupLeadPayment LeadPayment()
	{
		PopupLeadPayment p = Prefab<PopupLeadPayment>("Popup_LeadPayment");
		p.speechObj = Child(p.gameObject, "speech", Vector3.zero);
		// The shop and mission popups are registered so that OnClickShop and OnClickPoint have
		// something to open.
		Prefab<PopupUIView>("Popup_Shop_s2");
		Prefab<PopupUIView>("Popup_Mission2");
		return (PopupLeadPayment)DoraPlatform.GetPopupManager().GetPopupController().Show("Popup_LeadPayment", false);
	}

	static GameObject Shown(string name)
	{
		// Opened popups are looked up by name under the DoraPlatform object.
		return GameObject.Find("DoraPlatform").transform.Find(name).gameObject;
	}

	[Fact]
	public void job_popup_leadpay()
	{
		Fresh();
		// With no member stored the account is a guest, and the speech bubble is shown; once
		// member prefs are set, the second popup hides it.
		DoraPlatform.GetAccountManager().Init();
		PopupLeadPayment popup = LeadPayment();
		Assert.True(popup.speechObj.activeSelf);
		Assert.Contains("ON_SOUND_OPEN", Engine.SoundsPlayed);
		popup.OnClickShop();
		Assert.True(Shown("Popup_Shop_s2").activeSelf);
		Assert.False(popup.gameObject.activeSelf);

		PlayerPrefs.SetString("ralnerel_member_id", "m1");
		PlayerPrefs.SetString("ralnerel_member_type", "google");
		// Calling LeadPayment again registers the prefabs again and shows a new popup.
		popup = LeadPayment();
		Assert.False(popup.speechObj.activeSelf);
		popup.OnClickPoint();
		Assert.True(Shown("Popup_Mission2").activeSelf);
		Assert.False(popup.gameObject.activeSelf);
		Scene.NoErrors();
	}

	// The stand-in of the game's server, with the player signed in there (World's access token) as the app's login does.
	static GameServer SignedIn()
	{
		GameServer server = GameServer.Start();
		// Pointing World.url_ApiBase at the server makes the later member-leave request go to this
		// server.
		World.url_ApiBase = server.ApiBase;
		var form = new WWWForm();
		form.AddField("email", "kid@example.com");
		form.AddField("pwd", "1234");
		var www = new WWW(server.ApiBase + "solverel.auth.user.login", form);
		// Waits up to 300 frames for the login response; the token in data.access_token is kept in
		// World.login_accesstoken.
		Run(() => www.isDone);
		var answer = (Dictionary<string, object>)MiniJSON.Json.Deserialize(www.text);
		World.login_accesstoken = (string)((Dictionary<string, object>)answer["data"])["access_token"];
		return server;
	}

	static PopupMemberLeave MemberLeave()
	{
		// These prefs make the player a non-guest member before the popup reads them.
		PlayerPrefs.SetString("ralnerel_member_id", "m1");
		PlayerPrefs.SetString("ralnerel_member_type", "google");
		// The leave flow shows its confirmation and its result through PopupAlert, so that prefab
		// must be registered too.
		AlertPrefab();
		PopupMemberLeave p = Prefab<PopupMemberLeave>("Popup_MemberLeave");
		// The checkbox at x = -2 and the leave button at x = 2 each get colliders, so they can be
		// tapped separately.
		GameObject box = Child(p.gameObject, "agree", new Vector3(-2, 0, 0), true);
		(p.cbAgree = box.AddComponent<CheckBoxComponent>()).objCheck = Child(box, "check", box.transform.position);
		GameObject btn = Child(p.gameObject, "leave", new Vector3(2, 0, 0), true);
		(p.btnMemberLeave = btn.AddComponent<ButtonComponent>()).objDisabled = Child(btn, "dimmed", btn.transform.position);
		p.appNameLabels = Enumerable.Range(0, 4).Select(i => Label(p.gameObject, "app" + i)).ToArray();
		// This popup is shown through the page modal controller, not the popup controller.
		return (PopupMemberLeave)DoraPlatform.GetPopupManager().GetPageModalController().Show("Popup_MemberLeave", false);
	}

	static PopupAlert Alert() { return GameObject.Find("DoraPlatform").GetComponentInChildren<PopupAlert>(); }

	[Fact]
	public void job_popup_leave()
	{
		Fresh();
		using GameServer server = SignedIn();
		PopupMemberLeave popup = MemberLeave();
		Assert.Equal("Solverel\nSeason 1", popup.appNameLabels[1].text);
		// The leave button's collider stays disabled until the agreement box is checked.
		Assert.False(popup.btnMemberLeave.collider.enabled);
		Scene.Tap(popup.cbAgree.gameObject);
		// OnClickCheckBox is called after the tap so that the button state follows the box.
		popup.OnClickCheckBox();
		Assert.True(popup.btnMemberLeave.collider.enabled);
		popup.OnClickMemberLeave();
		Assert.StartsWith("Do you really want to leave?", Alert().labelMessage.text);
		// Confirmation comes first; no secession request has been sent yet.
		Assert.Equal(0, server.RequestCount("secession"));
		PopupAlert alert = Alert();
		alert.OnClickConfirm();
		// Stops as soon as the alert is active again, which is when the result message is showing.
		Run(() => alert.gameObject.activeSelf);
		Assert.Equal("Your membership has been cancelled.", Alert().labelMessage.text);
		Assert.False(server.Accounts.ContainsKey("kid@example.com"));
		// Escape is pressed and released over two frames; the result alert stays open and the
		// member id is kept until it is confirmed.
		Engine.KeyDown("escape"); Engine.Step(); Engine.KeyUp("escape"); Engine.Step();
		Assert.True(Alert().gameObject.activeSelf);
		Assert.Equal("m1", PlayerPrefs.GetString("ralnerel_member_id"));
		Alert().OnClickConfirm();
		// Confirming the result alert is what removes the stored member id.
		Assert.False(PlayerPrefs.HasKey("ralnerel_member_id"));
		Scene.NoErrors();
	}

	[Fact]
	public void popup_leave_needs_the_box_and_keeps_the_account_when_the_request_fails()
	{
		Fresh();
		using GameServer server = SignedIn();
		// The replaced token makes the server refuse the request, which gives the failure path.
		World.login_accesstoken = "token-of-another-run";
		PopupMemberLeave popup = MemberLeave();
		Scene.Tap(popup.cbAgree.gameObject);
		// A second tap unchecks the box, so the leave button stays disabled.
		Scene.Tap(popup.cbAgree.gameObject);
		popup.OnClickCheckBox();
		Assert.False(popup.btnMemberLeave.collider.enabled);
		// Calling OnClickMemberLeave directly skips the disabled collider and still opens the
		// confirmation.
		popup.OnClickMemberLeave();
		PopupAlert alert = Alert();
		alert.OnClickConfirm();
		Run(() => alert.gameObject.activeSelf);
		Assert.Equal("Please check your network connection and try again.", alert.labelMessage.text);
		alert.OnClickConfirm();
		Assert.Equal("m1", PlayerPrefs.GetString("ralnerel_member_id"));
		Assert.True(server.Accounts.ContainsKey("kid@example.com"));
		// With the server stopped, the request cannot connect; the test expects the same network
		// message and a kept member id.
		server.Dispose();
		popup.OnClickMemberLeave();
		alert.OnClickConfirm();
		Run(() => alert.gameObject.activeSelf);
		Assert.Equal("Please check your network connection and try again.", alert.labelMessage.text);
		Assert.Equal("m1", PlayerPrefs.GetString("ralnerel_member_id"));
		Scene.NoErrors();
	}

	static LeadDownloadController Promo()
	{
		// The download button is gated by the kids lock, so its prefab is needed here.
		KidsLockPrefab();
		var popupGo = new GameObject("Popup_LeadDownload");
		popupGo.SetActive(false);
		PopupLeadDownload p = popupGo.AddComponent<PopupLeadDownload>();
		p.appTexture = Child(popupGo, "app", Vector3.zero).AddComponent<UITexture>();
		p.checkBox = Child(popupGo, "checkBox", Vector3.zero);
		p.check = Child(p.checkBox, "check", Vector3.zero);
		p.progressIndicator = new GameObject("WebviewProgress");
		p.progressIndicator.AddComponent<WebviewProgress>();
		p.progressIndicatorRootParent = Child(popupGo, "progressRoot", Vector3.zero);
		// Both popups are registered under "LeadDownload/", which matches prefabPath below.
		Resources.Register("LeadDownload/Popup_LeadDownload", popupGo);
		var notice = new GameObject("Popup_LeadDownloadNotice");
		notice.SetActive(false);
		notice.AddComponent<PopupLeadDownloadNotice>();
		Resources.Register("LeadDownload/Popup_LeadDownloadNotice", notice);
		var controller = new GameObject("LeadDownload").AddComponent<LeadDownloadController>();
		controller.prefabPath = "LeadDownload";
		// One frame lets the controller start before the tests read its popups.
		Engine.Step();
		return controller;
	}

	// A promotion node of the server's XML; image is the image file's path without the language suffix.
	static string Node(string condition, string appId, string window, string imgId, string image, string platform = "android")
	{
		// The image becomes a file URL with ".jpg" appended to image.
		return "<promotion_popup><platform>" + platform + "</platform><condtion>" + condition + "</condtion><app_id>" + appId
			+ "</app_id><expiration_date>" + window + "</expiration_date><image_url img_id=\"" + imgId + "\">file://" + image + ".jpg</image_url></promotion_popup>";
	}

	static string Days(int from, int to)
	{
		// Days(-1, 1) gives a window from yesterday to tomorrow, so today falls inside it.
		return DateTime.Now.AddDays(from).ToString("yyyy-MM-dd") + "," + DateTime.Now.AddDays(to).ToString("yyyy-MM-dd");
	}

	static LeadDownloadDataController Parse(LeadDownloadController controller, params string[] nodes)
	{
		LeadDownloadDataController data = DoraPlatform.GetTableData().GetLeadDownloadDataController();
		data.SetPrmotionPopupXmlData("<data><ralnerel_event_popup>" + string.Concat(nodes) + "</ralnerel_event_popup></data>");
		data.Parsing(controller);
		// Ten frames give the parsing and the image loading time to finish.
		Engine.Step(10);
		return data;
	}

	static string Banner()
	{
		// Writes a 2x2 PNG named banner_en.png in a new temp folder and returns the path without
		// its language suffix and extension.
		string dir = Directory.CreateTempSubdirectory("promo").FullName;
		File.WriteAllBytes(Path.Combine(dir, "banner_en.png"), new Texture2D(2, 2).EncodeToPNG());
		return Path.Combine(dir, "banner");
	}

	[Fact]
	public void job_promo_leaddl()
	{
		Fresh();
		LeadDownloadController controller = Promo();
		// A new imgId for each run keeps ImageObjectPool from reusing a texture cached by another
		// run.
		string imgId = "promo_" + Guid.NewGuid().ToString("N");
		LeadDownloadDataController data = Parse(controller, Node("1", "1000000004", Days(-1, 1), imgId, Banner()));
		int ended = 0;
		controller.OnEndLeadDownload += () => ended++;
		PopupLeadDownload popup = controller.popupLeadDownload;
		popup.Setup(MoreAppsDataController.GetMoreAppsData("1000000004"), true);
		popup.Open();
		Run(() => popup.appTexture.mainTexture != null);
		// The texture shown must be the pooled entry keyed by imgId plus "_en".
		Assert.Same(popup.appTexture.mainTexture, ImageObjectPool.Get(imgId + "_en"));
		Assert.True(popup.webviewProgress == null);
		Assert.Contains("ON_SOUND_POPUP", Engine.SoundsPlayed);
		Assert.True(Scene.Logged("GA screen event_promo_lwd2"));
		popup.OnClickDownloadButton();
		PopupKidsLock gate = GameObject.Find("DoraPlatform").GetComponentInChildren<PopupKidsLock>();
		// Tapping the right colour passes the gate; after 3 s exactly one store URL has been
		// opened.
		Scene.Tap(gate.objColorArray[gate.nColorIndex]);
		Engine.Run(3f);
		Assert.Equal("market://details?id=com.syratec.solverel.s2&referrer=utm_source%3Dsolverel_s2_lwd2", Assert.Single(Application.OpenedUrls));
		Assert.False(popup.gameObject.activeSelf);
		Assert.True(controller.popupLeadDownloadNotice.isClose);
		Assert.Equal(1, ended);
		Assert.True(Scene.Logged("GA event unlock_lwd2_complete"));
		Scene.NoErrors();
	}

	[Fact]
	public void promo_closed_expired_offline_or_unknown_has_no_data()
	{
		Fresh();
		LeadDownloadController controller = Promo();
		string banner = Banner();
		// The nodes are: condition 0, an expired window, an ios platform, an image file that does
		// not exist, a node with no app id or image, and one more android node. The test expects
		// data only for the node with the missing image.
		LeadDownloadDataController data = Parse(controller,
			Node("0", "1000000001", Days(-1, 1), "a", banner),
			Node("1", "1000000003", "2000-01-01,2000-12-31", "b", banner),
			Node("1", "1000000004", Days(-1, 1), "c", banner, "ios"),
			Node("1", "1000000005", Days(-1, 1), "d", banner + "_gone"),
			"<promotion_popup><platform>android</platform><condtion>1</condtion></promotion_popup>",
			Node("1", "1000000002", Days(-1, 1), "e", banner));
		// "9" was never listed, so it has no data either.
		foreach (string id in new[] { "1000000001", "1000000003", "1000000004", "1000000002", "9" })
			Assert.Null(data.GetLeadDownloadData(id));
		Assert.NotNull(data.GetLeadDownloadData("1000000005"));
		// Going offline makes even 1000000005 return null.
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.Null(data.GetLeadDownloadData("1000000005"));

		PopupLeadDownload popup = controller.popupLeadDownload;
		// An id without data still opens the popup, but with no texture.
		popup.Setup(MoreAppsDataController.GetMoreAppsData("1000000003"), true);
		popup.Open();
		Engine.Step(5);
		Assert.True(popup.gameObject.activeSelf);
		Assert.Null(popup.appTexture.mainTexture);
		// The checkbox stores today's date under "PopupLeadDownload" and closes the popup.
		popup.OnClickCheckbox();
		Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), PlayerPrefs.GetString("PopupLeadDownload"));
		Assert.False(popup.gameObject.activeSelf);

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		popup.Setup(MoreAppsDataController.GetMoreAppsData("1000000005"), false);
		popup.Open();
		// With false and an image that cannot be loaded, the popup closes on its own.
		Run(() => !popup.gameObject.activeSelf);
		Assert.False(popup.gameObject.activeSelf);
		Assert.Null(popup.appTexture.mainTexture);

		// The level list is saved here and restored at the end, so other tests keep their levels.
		string[] levels = Engine.Levels.ToArray();
		Engine.Levels.Clear();
		Engine.Levels.AddRange(new[] { "SOLVEREL_Main", "SOLVEREL_Report", "Other" });
		// The controller is kept alive across the level loads below.
		UnityEngine.Object.DontDestroyOnLoad(controller.gameObject);
		GameObject notice = controller.popupLeadDownloadNotice.gameObject;
		// The notice shows on SOLVEREL_Report and hides on other levels; once isClose is set, it
		// stays hidden even on SOLVEREL_Main.
		Application.LoadLevel("SOLVEREL_Report");
		Engine.Step(2);
		Assert.True(notice.activeSelf);
		Application.LoadLevel("Other");
		Engine.Step(2);
		Assert.False(notice.activeSelf);
		controller.popupLeadDownloadNotice.isClose = true;
		Application.LoadLevel("SOLVEREL_Main");
		Engine.Step(2);
		Assert.False(notice.activeSelf);
		Engine.Levels.Clear();
		Engine.Levels.AddRange(levels);
		Scene.NoErrors();
	}
}
