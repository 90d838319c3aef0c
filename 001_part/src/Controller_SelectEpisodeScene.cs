/*
 * Lets the player pick an episode from UI buttons and sends the game to that episode's intro
 * scene, optionally fetching its Android asset bundle first. Each button handler notifies the
 * object tagged AppMgr through SelectEpisode. It then calls GoToIntro directly or, when
 * bDownloadMode is set, starts the CheckAssetBundle coroutine. That coroutine reconciles the
 * version saved in PlayerPrefs with World.DoraXmlInfos, clears a stale cache folder, and either
 * loads the cached bundle or runs DownloadAndCache, which ends in GoToIntro. The fields
 * episodename, url and version are written by CheckAssetBundle and read by the later download
 * steps, so those steps depend on it running first.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Controller_SelectEpisodeScene : MonoBehaviour 
{
	/// <summary>
	/// When true, every episode button goes through CheckAssetBundle before the intro. When false,
	/// buttons call GoToIntro at once and Update leaves the slider alone.
	/// </summary>
	public bool bDownloadMode;
	/// <summary>
	/// Read once in Start: false makes the scene load build index 1 immediately instead of waiting
	/// for a button press.
	/// </summary>
	public bool bEpisodeButtonMode = true;
	
	/// <summary>
	/// Replaced in Start by the component found on the AppMgr object, so a value set in the
	/// inspector only survives when no AppMgr exists.
	/// </summary>
	public Mgr_Episode mgr_Episode;
	/// <summary>
	/// Full-screen blocker turned on while a bundle downloads. Its active state also decides
	/// whether Update refreshes the slider, so it must be assigned whenever bDownloadMode is on.
	/// </summary>
	public GameObject blockObject;
	/// <summary>
	/// Shows AssetBundleManager.progress, which Update copies in during every frame that the
	/// blocker is visible.
	/// </summary>
	public UISlider progress_loading;
	
	
	private Vector2 scrollViewVector = Vector2.zero;
	/// <summary>
	/// Start overwrites this with World.url_BundleBase, so the initializer only matters if a URL is
	/// built before Start has run.
	/// </summary>
	private string BundleBaseURL = "http://assets.example/AssetBundles/";
	/// <summary>
	/// Relative bundle path appended to BundleBaseURL; for episode101 it holds
	/// Android/episode101_Android.unity3d.
	/// </summary>
	private string BundleName;
	
	/// <summary>
	/// Request used only by Downloading_Assetbundle; it is disposed and cleared after a successful
	/// load.
	/// </summary>
	private WWW tempWWW;
	/// <summary>
	/// Bundle from the last check or download. CheckAssetBundle and DownloadAndCache unload it with
	/// Unload(true) before loading another, which also destroys the objects that were loaded from
	/// it.
	/// </summary>
	private AssetBundle myLoadedAssetBundle;
	/// <summary>
	/// Fraction from 0 to 1, copied from the WWW request each frame while Downloading_Assetbundle
	/// waits.
	/// </summary>
	private float progress;
	/// <summary>
	/// Set by CheckAssetBundle to BundleBaseURL plus BundleName and read by
	/// Downloading_Assetbundle.
	/// </summary>
	private string url;
	/// <summary>
	/// Episode currently being loaded; CheckAssetBundle sets it and Downloading_Assetbundle reads
	/// it.
	/// </summary>
	private string episodename;
	/// <summary>
	/// Bundle version handed to the cache. CheckAssetBundle fills it from PlayerPrefs or
	/// World.DoraXmlInfos, and DownloadAndCache uses it as it stands.
	/// </summary>
	private int version;
	
	
   /// <summary>
   /// Takes the bundle base address from World, resets the episode manager and asks AppMgr to
   /// calculate play time. It then leaves the scene right away if button mode is off.
   /// </summary>
   public virtual void Start()
    {
		// Must run before any button handler builds a URL, since CheckAssetBundle and
		// DownloadAndCache both prepend this value.
		BundleBaseURL = World.url_BundleBase;
		
		GameObject appMgr = GameObject.FindWithTag("AppMgr");
		
		if(appMgr != null)
		{
			// GetComponent by type name returns a plain Component, hence the explicit cast to
			// Mgr_Episode.
			mgr_Episode = (Mgr_Episode)appMgr.GetComponent("Mgr_Episode");	
			mgr_Episode.ResetSuccessChapter();
			
			// 챕터에서 시작하는 경우 play time 이 반영되지 않는 문제 수정함.
			appMgr.SendMessage("CalculatePlayTime", SendMessageOptions.DontRequireReceiver);
		}
		
		// Runs after the AppMgr setup, so the reset and the play-time message are both sent before
		// the scene changes.
		if(bEpisodeButtonMode == false)		Application.LoadLevel(1);
    }

		
   /// <summary>
   /// With bDownloadMode false the &amp;&amp; stops before blockObject is read, so the blocker is
   /// touched here only in download mode.
   /// </summary>
   public virtual void Update()
    {
		if(bDownloadMode && blockObject.activeSelf==true)
		{

			// Reads AssetBundleManager's static progress, the same value DownloadAndCache logs
			// after its download returns.
			progress_loading.value = AssetBundleManager.progress;
			
		}
    }



	//---------------------------------------------------------
	
	
	public virtual bool CheckVersion( int version, string episodename)
	{
		// Linear scan that returns true only for an entry whose name and version both match, so an
		// unlisted episode or an empty list gives false. For example, episode101 with version 2
		// against a listed episode101 with version 3 also gives false.
		foreach (World.DoraXmlData info in World.DoraXmlInfos)
		{ 
	        if(info.name == episodename && info.version == version)
	        {
		    	return true;
	        }
		}
		return false;
	}

	/// <summary>
	/// Looks under the Unity shared cache folder in persistent data for the first subdirectory
	/// holding a file whose full path contains episodename, and deletes that whole subdirectory.
	/// </summary>
	public virtual bool Delete_Assetbundle(string episodename)
	{
		
		Debug.Log("Delete_Assetbundle " + episodename);
		// Same root that Check_Assetbundle scans, so after a deletion that check no longer finds
		// the episode in the removed folder.
		string path=Application.persistentDataPath + "/UnityCache/Shared";
		
		
		// With no cache folder yet there is nothing to enumerate or delete, so the method stops
		// before creating the DirectoryInfo.
		if(!System.IO.Directory.Exists(path))
		{
			Debug.Log("Directory.Exists false");
			return false;
		}
		
		System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(path);

		
		bool bDirectory = false;
		// Holds the path of the first matching subdirectory and stays null when no file matches.
		String directoryName = null;
		foreach (System.IO.DirectoryInfo ui in d.GetDirectories())
		{
			
			Debug.Log(ui);
			// ui.ToString() gives the directory path used for the listing. The match below is a
			// plain substring test on the whole file path, so any path that contains the episode
			// name anywhere counts.
			String[] files = System.IO.Directory.GetFiles(ui.ToString(), "*.*");
			foreach(String up in files)
			{

				if(up.Contains(episodename))
				{
			        bDirectory = true;
			        directoryName = ui.ToString();
					break;
				}
			}
			

		    // Together with the inner break, this stops at the first hit, so at most one directory
		    // is deleted per call even if several contain the name.
		    if(bDirectory)
		    {
				break;
		    }
    	}

	    // 삭제.
	    if(bDirectory)
	    {	
			// Recursive delete removes the directory and everything in it. It runs only when a
			// match set directoryName, so the path is never null here.
			System.IO.Directory.Delete(directoryName, true);
	    }
	    
		return false;
	}

	/// <summary>
	/// Scans the same cache folder as Delete_Assetbundle and returns true as soon as any file path
	/// under a subdirectory contains episodename. A missing cache folder or no match gives false.
	/// </summary>
	public virtual bool Check_Assetbundle(string episodename)
	{
		
		Debug.Log("Check_Assetbundle " + episodename);
		string path=Application.persistentDataPath + "/UnityCache/Shared";
		Debug.Log("path " + path);
		
		
		if(!System.IO.Directory.Exists(path))
		{
			Debug.Log("Directory.Exists false");
			return false;
		}
		
		System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(path);

		
		bool bDirectory = false;
		
		foreach (System.IO.DirectoryInfo ui in d.GetDirectories())
		{
			
			String[] files = System.IO.Directory.GetFiles(ui.ToString(), "*.*");
			foreach(String up in files)
			{
				
				// Logs every file inspected until the match is found, so a large cache produces
				// many log lines per button press.
				Debug.Log(up);

				// The test covers the full path, including directory parts, not only the file name
				// itself.
				if(up.Contains(episodename))
				{
					bDirectory = true;
					break;
			    }
			}

			if(bDirectory)
			{
				break;
			}
  		}
		// Stays false when subdirectories exist but none holds a matching file.
		return bDirectory;
	}

	public virtual IEnumerator Downloading_Assetbundle ()
	{
		
		// Only the first entry with this name is checked. A differing listed version replaces the
		// field and removes the old cached folder before the request.
		foreach (World.DoraXmlData info in World.DoraXmlInfos)
		{ 
			if(info.name == episodename)
			{
		        if(info.version != version)
		        {
		        	// Only the field changes here; PlayerPrefs keeps the old number until the load
		        	// succeeds.
		        	version = info.version;
		         	
		        	Delete_Assetbundle(episodename);
		        }
		        break;
	        }
		}

		// Caching must be ready before LoadFromCacheOrDownload is called, so the coroutine yields
		// one frame at a time until it is.
		while (!Caching.ready)
			yield return null;

		// Reset so a value from an earlier request is not shown before the first frame of this
		// one.
		progress = 0;

		// The interesting stuff: WWW.LoadFromCacheOrDownload and yield return will download the AssetRundle if needed.
		// Load and retrieve the AssetBundle
		tempWWW = WWW.LoadFromCacheOrDownload (url, version);
		// Polls once per frame. The blocker is switched on inside the loop, so a request that is
		// already done at the first check never shows it.
		while(!tempWWW.isDone ){
			
			// 차단막 켜기.
			if(!blockObject.activeSelf)
				blockObject.SetActive(true);			
			
			progress = tempWWW.progress;
			yield return null;
		}
		
		// On error nothing is stored and the saved version is left unchanged, so the next press
		// repeats the version comparison from the old number.
		if (!string.IsNullOrEmpty(tempWWW.error)) {
			Debug.Log(tempWWW.error);
			// Return here so we don't load the scene. This way the user can read
			// the error message.
			yield break;
		}
		
		// Kept in the field so that the next selection can unload it.
		myLoadedAssetBundle = tempWWW.assetBundle;
		// Saving only after a successful load keeps the PlayerPrefs key, for example
		// episode101_version, in step with what was loaded.
		PlayerPrefs.SetInt(episodename + "_version", version);
		
		// 차단막 끄기.
		blockObject.SetActive(false);
		
		// Dispose releases the request after its assetBundle has been taken, and the field is
		// cleared so that no disposed request is kept.
		tempWWW.Dispose();
		tempWWW = null;

		GoToIntro(episodename);
	}
	
	/// <summary>
	/// Entry point for download mode: unloads the previous bundle, fixes name, URL and version, and
	/// deletes the cached folder when the listed version differs. Once the cache is ready it reuses
	/// a cached bundle or starts DownloadAndCache; both routes end in GoToIntro. Example: saved
	/// episode101_version is 2 and World.DoraXmlInfos lists 3. The version becomes 3 and the old
	/// folder is deleted. Check_Assetbundle then finds nothing, and the blocker goes up while
	/// DownloadAndCache fetches version 3.
	/// </summary>
	public virtual IEnumerator CheckAssetBundle (string inputepisodename)
	{

		Debug.Log("CheckAssetBundle " + inputepisodename);
		
		// Unload(true) also destroys the objects loaded from the previous bundle, so nothing from
		// it may still be in use when a button is pressed.
		if(myLoadedAssetBundle != null)
			myLoadedAssetBundle.Unload(true);
		
		// Paths always follow the Android layout: episode_e101_w1 becomes
		// Android/episode_e101_w1_Android.unity3d.
		BundleName = "Android/" + inputepisodename + "_Android.unity3d";
		
		
		episodename = inputepisodename;
		url = BundleBaseURL + BundleName;

		
		// Defaults to 1 for an episode never saved, so a first run compares 1 with the listed
		// version and deletes nothing when the list also says 1.
		version = PlayerPrefs.GetInt( episodename + "_version", 1);
		// An episode missing from the list keeps the saved or default version, and no cache folder
		// is deleted.
		foreach (World.DoraXmlData info in World.DoraXmlInfos)
		{ 
	        if(info.name == episodename)
	        {
		        if(info.version != version)
		        {
		        	// The listed version wins over the saved one; PlayerPrefs only catches up
		        	// after DownloadAndCache finishes.
		        	version = info.version;
		         	
		        	// Deleting here, before Check_Assetbundle runs below, is what forces a fresh
		        	// download of the new version.
		        	Delete_Assetbundle(episodename);
		        }
		        break;
	        }
		}


		// Cache queries and loads wait until Caching reports ready, yielding one frame per check.
		while (!Caching.ready)
			yield return null;
	
		if(Check_Assetbundle(episodename))
		{
			// A matching cache folder is not enough. When AssetBundleManager returns no bundle for
			// this URL and version, the download path is taken instead.
			myLoadedAssetBundle = AssetBundleManager.getAssetBundle(url, version);
			// Unity objects compare as false when null or destroyed, which is what
			// !myLoadedAssetBundle tests.
			if (!myLoadedAssetBundle) 
		        StartCoroutine( DownloadAndCache(episodename) );
			else
				GoToIntro(episodename);
		}
		else
		{
			// The blocker goes up only on this not-cached branch. The fallback download above runs
			// without it, and Update only refreshes the slider while the blocker is up.
			blockObject.SetActive(true);
			// Started as a separate coroutine and not awaited, so CheckAssetBundle finishes while
			// the download continues on its own.
			StartCoroutine( DownloadAndCache(episodename));
		}
	}
	
	/// <summary>
	/// Downloads through AssetBundleManager, waits for it, then fetches the bundle, records the
	/// version and goes to the intro. It takes the version field as CheckAssetBundle left it, but
	/// builds its own local url from the parameter.
	/// </summary>
	public virtual IEnumerator DownloadAndCache (string episodename)
	{	
		// Repeats the unload so a call that did not come through CheckAssetBundle also starts with
		// no previous bundle loaded.
		if(myLoadedAssetBundle != null)
			myLoadedAssetBundle.Unload(true);
		
		Debug.Log("DownloadAndCache " + episodename);
		
		BundleName = "Android/" + episodename + "_Android.unity3d";
		
		// This local hides the url field. For episode101 both hold the same text: BundleBaseURL
		// followed by Android/episode101_Android.unity3d.
		string url = BundleBaseURL + BundleName;

		// Yielding on the nested coroutine suspends this one until downloadAssetBundle completes.
		yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(url, version));	
		Debug.Log("Downloading" + AssetBundleManager.progress);
		
		// Looked up by the same url and version the download used, so the two calls use matching
		// keys.
		myLoadedAssetBundle = AssetBundleManager.getAssetBundle(url, version);
		// CheckAssetBundle compares against this saved number on the next press, so a matching
		// list entry then causes no deletion.
		PlayerPrefs.SetInt(episodename + "_version", version);
		
		// Called before the blocker is hidden, so the blocker stays up until the scene change has
		// been requested.
		GoToIntro(episodename);
		
		// 차단막 끄기.
		blockObject.SetActive(false);
	}
	
	/// <summary>
	/// Called first by every button handler. DontRequireReceiver means a missing method on AppMgr
	/// raises no error, and with no AppMgr at all both messages are skipped.
	/// </summary>
	public virtual void SelectEpisode()
	{
		
		GameObject appMgr = GameObject.FindWithTag("AppMgr");

		if(appMgr != null)
		{
			appMgr.SendMessage("DisableAccountDisplay", SendMessageOptions.DontRequireReceiver);
			appMgr.SendMessage("StartPlayTime", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Records the chosen episode in one of two World fields, clearing both first so only one is
	/// non-empty afterwards. It then asks AppMgr to switch scenes, or loads Intro directly.
	/// </summary>
	public virtual void GoToIntro(string episodename)
	{
		World.selectedEpisodeName = string.Empty;
		World.selectedEnglishEpisodeName = string.Empty;
		
		
		// Names containing episode_e or review_e count as English: episode_e101_w1 and review_e101
		// go to selectedEnglishEpisodeName, while episode101, episodeS101 and tutorial go to
		// selectedEpisodeName.
		if (episodename.Contains("episode_e") || episodename.Contains("review_e"))
			World.selectedEnglishEpisodeName = episodename;
		else
			World.selectedEpisodeName = episodename;

		
		// Without an AppMgr object the per-episode scene choice below is skipped and the Intro
		// scene loads directly, even for tutorial or episode0xx names.
		GameObject appMgr = GameObject.FindWithTag("AppMgr");

		if(appMgr != null)
		{
			appMgr.SendMessage("SetChangeSceneMode", 2);
			
			// Tutorial is tested first and maps to tutorial_chapter0. A name containing episode0,
			// such as episode001, maps to episode001_intro. Every other name, including
			// episode101, episodeS201 and episode_e101_w1, uses the shared Intro scene.
			if(episodename == "tutorial")
				appMgr.SendMessage("SetSceneName", "tutorial_chapter0");
			else if(episodename.Contains("episode0"))
				appMgr.SendMessage("SetSceneName", episodename + "_intro");
			else
				appMgr.SendMessage("SetSceneName", "Intro");
		}
		else
			Application.LoadLevel("Intro");
	}

	 /// <summary>
	 /// Every UI handler has this shape: notify AppMgr, then send a fixed name through
	 /// CheckAssetBundle in download mode or straight to GoToIntro otherwise. Here the name
	 /// tutorial maps to tutorial_chapter0.
	 /// </summary>
	 public virtual void ButtonTutorial()
   {
		SelectEpisode();
		string episodename = "tutorial";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
   }
   /// <summary>
   /// episode001 contains episode0, so GoToIntro requests episode001_intro rather than the shared
   /// Intro; the same holds for each handler up to Button008.
   /// </summary>
   public virtual void Button001()
   {
		SelectEpisode();
		// In download mode this fetches Android/episode001_Android.unity3d under the base URL from
		// World and saves the key episode001_version.
		string episodename = "episode001";
		// Each press starts a new coroutine whose handle is not kept. The shared fields
		// episodename, url and version then hold the values from the latest press.
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
   }
    public virtual void Button002()
   {
   		SelectEpisode();
		string episodename = "episode002";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
   }
   public virtual void Button003()
   {
   		SelectEpisode();
		string episodename = "episode003";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
   }
   public virtual void Button004()
   {

   		SelectEpisode();
		string episodename = "episode004";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
		
   }
    public virtual void Button005()
   {
   		SelectEpisode();
		string episodename = "episode005";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
   }
     public virtual void Button006()
   {
   		SelectEpisode();
		string episodename = "episode006";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);

   }
   /// <summary>
   /// episode007 also contains episode0, so its intro scene is episode007_intro.
   /// </summary>
   public virtual void Button007()
   {
    	SelectEpisode();
		string episodename = "episode007";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
   }
   public virtual void Button008()
   {
		SelectEpisode();
		string episodename = "episode008";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
   }

	
 
    /// <summary>
    /// The 1xx names carry no episode0, episode_e or review_e, so GoToIntro stores them in
    /// selectedEpisodeName and asks for the shared Intro scene.
    /// </summary>
    public virtual void Button101()
    {
    	SelectEpisode();
		string episodename = "episode101";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
 
    public virtual void Button102()
    {
    	SelectEpisode();
		string episodename = "episode102";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename));  
		
		else 
			GoToIntro(episodename);
    }
    public virtual void Button103()
    {
  		SelectEpisode();
		string episodename = "episode103";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button104()
    {
    	SelectEpisode();
		string episodename = "episode104";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button105()
    {
    	SelectEpisode();
		string episodename = "episode105";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button106()
    {
		SelectEpisode();
		string episodename = "episode106";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button107()
    {
    	SelectEpisode();
		string episodename = "episode107";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button108()
    {
    	SelectEpisode();
		string episodename = "episode108";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button109()
    {
		SelectEpisode();
		string episodename = "episode109";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    /// <summary>
    /// For episode110 the cache check is a substring test, so any cached file path containing
    /// episode110 is treated as this episode's bundle.
    /// </summary>
    public virtual void Button110()
    {
		SelectEpisode();
		string episodename = "episode110";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button111()
    {
		SelectEpisode();
		string episodename = "episode111";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button112()
    {
		SelectEpisode();
		string episodename = "episode112";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button113()
    {
		SelectEpisode();
		string episodename = "episode113";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button114()
    {
		SelectEpisode();
		string episodename = "episode114";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
   public virtual void Button116()
    {
		SelectEpisode();
		string episodename = "episode116";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button117()
     {
		SelectEpisode();
		string episodename = "episode117";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button118()
     {
		SelectEpisode();
		string episodename = "episode118";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button119()
     {
		SelectEpisode();
		string episodename = "episode119";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button120()
     {
		SelectEpisode();
		string episodename = "episode120";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button121()
     {
		SelectEpisode();
		string episodename = "episode121";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button122()
     {
		SelectEpisode();
		string episodename = "episode122";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button123()
     {
		SelectEpisode();
		// The download call below repeats this name as a literal; the two strings must stay
		// identical or the download and direct modes would open different episodes.
		string episodename = "episode123";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle("episode123")); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button124()
     {
		SelectEpisode();
		string episodename = "episode124";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle("episode124")); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button125()
     {
		SelectEpisode();
		string episodename = "episode125";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle("episode125")); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button126()
     {
		SelectEpisode();
		string episodename = "episode126";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle("episode126")); 
		else 
			GoToIntro(episodename);
    }
    /// <summary>
    /// Same literal repetition as in Button123: keep the download literal and episodename in step.
    /// </summary>
    public virtual void Button127()
     {
		SelectEpisode();
		string episodename = "episode127";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle("episode127")); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button128()
     {
		SelectEpisode();
		string episodename = "episode128";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle("episode128")); 
		else 
			GoToIntro(episodename);
    }
    /// <summary>
    /// From this handler on, the download call passes episodename again instead of a literal.
    /// </summary>
    public virtual void Button129()
     {
		SelectEpisode();
		string episodename = "episode129";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button130()
     {
		SelectEpisode();
		string episodename = "episode130";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button131()
     {
		SelectEpisode();
		string episodename = "episode131";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button132()
     {
		SelectEpisode();
		string episodename = "episode132";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button133()
     {
		SelectEpisode();
		string episodename = "episode133";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button134()
     {
		SelectEpisode();
		string episodename = "episode134";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button135()
     {
		SelectEpisode();
		string episodename = "episode135";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button137()
     {
		SelectEpisode();
		string episodename = "episode137";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button138()
     {
		SelectEpisode();
		string episodename = "episode138";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button139()
     {
		SelectEpisode();
		string episodename = "episode139";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button141()
     {
		SelectEpisode();
		string episodename = "episode141";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button142()
     {
		SelectEpisode();
		string episodename = "episode142";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    
    
 
     /// <summary>
     /// Special-series names such as episodeS101 contain no episode0, so they use the shared Intro
     /// scene. The download path is Android/episodeS101_Android.unity3d.
     /// </summary>
     public virtual void ButtonS101()
    {
    	SelectEpisode();
		// The literal in the download call below duplicates this value; edit both together.
		string episodename = "episodeS101";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS101")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS102()
    {
    	SelectEpisode();
		string episodename = "episodeS102";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS102")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS103()
    {
    	SelectEpisode();
		string episodename = "episodeS103";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS103")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS104()
    {
    	SelectEpisode();
		string episodename = "episodeS104";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS104")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS105()
    {
    	SelectEpisode();
		string episodename = "episodeS105";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS105")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS106()
    {
    	SelectEpisode();
		string episodename = "episodeS106";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS106")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS107()
    {
    	SelectEpisode();
		string episodename = "episodeS107";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS107")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS108()
    {
    	SelectEpisode();
		string episodename = "episodeS108";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS108")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS109()
    {
    	SelectEpisode();
		string episodename = "episodeS109";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS109")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS111()
    {
    	SelectEpisode();
		string episodename = "episodeS111";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS111")); 
		else GoToIntro(episodename);
    }
    
    
    
    
    
 	
	 /// <summary>
	 /// The 2xx names behave like the 1xx ones: selectedEpisodeName is set and the shared Intro
	 /// scene is requested.
	 /// </summary>
	 public virtual void Button201()
    {
    	SelectEpisode();
		string episodename = "episode201";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
 
    public virtual void Button202()
    {
    	SelectEpisode();
		string episodename = "episode202";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button203()
    {
  		SelectEpisode();
		string episodename = "episode203";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button204()
    {
    	SelectEpisode();
		string episodename = "episode204";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button205()
    {
    	SelectEpisode();
		string episodename = "episode205";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button206()
    {
		SelectEpisode();
		string episodename = "episode206";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button207()
    {
    	SelectEpisode();
		string episodename = "episode207";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button208()
    {
    	SelectEpisode();
		string episodename = "episode208";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button209()
    {
		SelectEpisode();
		string episodename = "episode209";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button210()
    {
		SelectEpisode();
		string episodename = "episode210";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    
     public virtual void Button214()
     {
		SelectEpisode();
		string episodename = "episode214";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button215()
     {
		SelectEpisode();
		string episodename = "episode215";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button216()
     {
		SelectEpisode();
		string episodename = "episode216";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button217()
     {
		SelectEpisode();
		string episodename = "episode217";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button218()
     {
		SelectEpisode();
		string episodename = "episode218";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button219()
     {
		SelectEpisode();
		string episodename = "episode219";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    /// <summary>
    /// With bDownloadMode off none of the cache or version logic runs, so keys like
    /// episode220_version are neither read nor written.
    /// </summary>
    public virtual void Button220()
     {
		SelectEpisode();
		string episodename = "episode220";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button221()
     {
		SelectEpisode();
		string episodename = "episode221";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button222()
     {
		SelectEpisode();
		string episodename = "episode222";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button223()
     {
		// As in Button123, the download call repeats this name as a literal, through Button231.
		SelectEpisode();
		string episodename = "episode223";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle("episode223")); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button224()
     {
		SelectEpisode();
		string episodename = "episode224";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle("episode224")); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button225()
     {
		SelectEpisode();
		string episodename = "episode225";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle("episode225")); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button226()
     {
		SelectEpisode();
		string episodename = "episode226";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle("episode226")); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button227()
     {
		SelectEpisode();
		string episodename = "episode227";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle("episode227")); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button228()
     {
		SelectEpisode();
		string episodename = "episode228";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle("episode228")); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button229()
     {
		SelectEpisode();
		string episodename = "episode229";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle("episode229")); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button230()
     {
		SelectEpisode();
		string episodename = "episode230";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle("episode230")); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button231()
     {
		SelectEpisode();
		string episodename = "episode231";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle("episode231")); 
		else 
			GoToIntro(episodename);
    }
    /// <summary>
    /// Back to passing episodename, so the download and direct paths share one string.
    /// </summary>
    public virtual void Button232()
     {
		SelectEpisode();
		string episodename = "episode232";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
     public virtual void Button234()
     {
		SelectEpisode();
		string episodename = "episode234";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button235()
     {
		SelectEpisode();
		string episodename = "episode235";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button236()
     {
		SelectEpisode();
		string episodename = "episode236";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button237()
     {
		SelectEpisode();
		string episodename = "episode237";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button239()
     {
		SelectEpisode();
		string episodename = "episode239";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button240()
     {
		SelectEpisode();
		string episodename = "episode240";
		if(bDownloadMode)
			StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button241()
     {
		SelectEpisode();
		string episodename = "episode241";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    public virtual void Button242()
     {
		SelectEpisode();
		string episodename = "episode242";
		if(bDownloadMode)
			StartCoroutine_Auto( CheckAssetBundle(episodename)); 
		else 
			GoToIntro(episodename);
    }
    

    
     /// <summary>
     /// Second special series; episodeS201 is stored in selectedEpisodeName and leads to the shared
     /// Intro scene.
     /// </summary>
     public virtual void ButtonS201()
    {
    	SelectEpisode();
		string episodename = "episodeS201";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS201")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS202()
    {
    	SelectEpisode();
		string episodename = "episodeS202";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS202")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS203()
    {
    	SelectEpisode();
		string episodename = "episodeS203";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS203")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS204()
    {
    	SelectEpisode();
		string episodename = "episodeS204";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS204")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS205()
    {
    	SelectEpisode();
		string episodename = "episodeS205";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS205")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS206()
    {
    	SelectEpisode();
		string episodename = "episodeS206";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS206")); 
		else GoToIntro(episodename);
    }
	public virtual void ButtonS208()
    {
    	SelectEpisode();
		string episodename = "episodeS208";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS208")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS209()
    {
    	SelectEpisode();
		string episodename = "episodeS209";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS209")); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonS210()
    {
    	SelectEpisode();
		string episodename = "episodeS210";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS210")); 
		else GoToIntro(episodename);
    }
	
	/// <summary>
	/// episodeS304 follows the same route as the other special names, with bundle path
	/// Android/episodeS304_Android.unity3d.
	/// </summary>
	public virtual void ButtonS304()
    {
    	SelectEpisode();
		string episodename = "episodeS304";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle("episodeS304")); 
		else GoToIntro(episodename);
    }    
    
    /// <summary>
    /// English weekly names contain episode_e, so GoToIntro stores them in
    /// selectedEnglishEpisodeName and leaves selectedEpisodeName empty. The scene requested is the
    /// shared Intro.
    /// </summary>
    public virtual void ButtonE101W1()
    {
    	SelectEpisode();
		// In download mode the bundle path becomes Android/episode_e101_w1_Android.unity3d and the
		// saved version key is episode_e101_w1_version.
		string episodename = "episode_e101_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE101W2()
    {
   		SelectEpisode();
		string episodename = "episode_e101_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE101W3()
    {
    	SelectEpisode();
		string episodename = "episode_e101_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE101W4()
    {
    	SelectEpisode();
		string episodename = "episode_e101_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE102W1()
    {
    	SelectEpisode();
		string episodename = "episode_e102_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE102W2()
    {
    	SelectEpisode();
		string episodename = "episode_e102_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE102W3()
    {
    	SelectEpisode();
		string episodename = "episode_e102_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE102W4()
    {
    	SelectEpisode();
		string episodename = "episode_e102_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE103W1()
    {
    	SelectEpisode();
		string episodename = "episode_e103_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE103W2()
    {
    	SelectEpisode();
		string episodename = "episode_e103_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE103W3()
    {
    	SelectEpisode();
		string episodename = "episode_e103_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE103W4()
    {
    	SelectEpisode();
		string episodename = "episode_e103_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    /// <summary>
    /// Same English routing; episode_e104_w1 never contains episode0, because an underscore follows
    /// the word episode.
    /// </summary>
    public virtual void ButtonE104W1()
    {
    	SelectEpisode();
		string episodename = "episode_e104_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE104W2()
    {
    	SelectEpisode();
		string episodename = "episode_e104_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE104W3()
    {
    	SelectEpisode();
		string episodename = "episode_e104_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE104W4()
    {
    	SelectEpisode();
		string episodename = "episode_e104_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE105W1()
    {
    	SelectEpisode();
		string episodename = "episode_e105_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE105W2()
    {
    	SelectEpisode();
		string episodename = "episode_e105_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE105W3()
    {
    	SelectEpisode();
		string episodename = "episode_e105_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE105W4()
    {
    	SelectEpisode();
		string episodename = "episode_e105_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE106W1()
    {
    	SelectEpisode();
		string episodename = "episode_e106_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE106W2()
    {
    	SelectEpisode();
		string episodename = "episode_e106_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE106W3()
    {
    	SelectEpisode();
		string episodename = "episode_e106_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE106W4()
    {
    	SelectEpisode();
		string episodename = "episode_e106_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE107W1()
    {
    	SelectEpisode();
		string episodename = "episode_e107_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE107W2()
    {
    	SelectEpisode();
		string episodename = "episode_e107_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE107W3()
    {
    	SelectEpisode();
		string episodename = "episode_e107_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE107W4()
    {
    	SelectEpisode();
		string episodename = "episode_e107_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE108W1()
    {
    	SelectEpisode();
		string episodename = "episode_e108_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE108W2()
    {
   		SelectEpisode();
		string episodename = "episode_e108_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE108W3()
    {
    	SelectEpisode();
		string episodename = "episode_e108_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE108W4()
    {
    	SelectEpisode();
		string episodename = "episode_e108_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE109W1()
    {
    	SelectEpisode();
		string episodename = "episode_e109_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE109W2()
    {
    	SelectEpisode();
		string episodename = "episode_e109_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE109W3()
    {
    	SelectEpisode();
		string episodename = "episode_e109_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE109W4()
    {
    	SelectEpisode();
		string episodename = "episode_e109_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    
    /// <summary>
    /// episode_e110_w1 is handled exactly like the other weekly English names.
    /// </summary>
    public virtual void ButtonE110W1()
    {
    	SelectEpisode();
		string episodename = "episode_e110_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    /// <summary>
    /// review_e101 lacks episode_e but contains review_e, which GoToIntro checks separately, so
    /// review names are still treated as English.
    /// </summary>
    public virtual void ButtonReviewE101()
    {
    	SelectEpisode();
		string episodename = "review_e101";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonReviewE102()
    {
    	SelectEpisode();
		string episodename = "review_e102";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonReviewE103()
    {
    	SelectEpisode();
		string episodename = "review_e103";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
	
	 
	 
	/// <summary>
	/// The 2xx English weekly names reuse the same path: English field, shared Intro scene, Android
	/// bundle named after the episode.
	/// </summary>
	public virtual void ButtonE201W1()
    {
    	SelectEpisode();
		string episodename = "episode_e201_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE201W2()
    {
   		SelectEpisode();
		string episodename = "episode_e201_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE201W3()
    {
    	SelectEpisode();
		string episodename = "episode_e201_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE201W4()
    {
    	SelectEpisode();
		string episodename = "episode_e201_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE202W1()
    {
    	SelectEpisode();
		string episodename = "episode_e202_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE202W2()
    {
    	SelectEpisode();
		string episodename = "episode_e202_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE202W3()
    {
    	SelectEpisode();
		string episodename = "episode_e202_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE202W4()
    {
    	SelectEpisode();
		string episodename = "episode_e202_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE203W1()
    {
    	SelectEpisode();
		string episodename = "episode_e203_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE203W2()
    {
    	SelectEpisode();
		string episodename = "episode_e203_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE203W3()
    {
    	SelectEpisode();
		string episodename = "episode_e203_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE203W4()
    {
    	SelectEpisode();
		string episodename = "episode_e203_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
   
    
    /// <summary>
    /// episode_e204_w1 maps to Android/episode_e204_w1_Android.unity3d in download mode.
    /// </summary>
    public virtual void ButtonE204W1()
    {
    	SelectEpisode();
		string episodename = "episode_e204_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE204W2()
    {
    	SelectEpisode();
		string episodename = "episode_e204_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE204W3()
    {
    	SelectEpisode();
		string episodename = "episode_e204_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE204W4()
    {
    	SelectEpisode();
		string episodename = "episode_e204_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE205W1()
    {
    	SelectEpisode();
		string episodename = "episode_e205_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE205W2()
    {
    	SelectEpisode();
		string episodename = "episode_e205_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE205W3()
    {
    	SelectEpisode();
		string episodename = "episode_e205_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE205W4()
    {
    	SelectEpisode();
		string episodename = "episode_e205_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE206W1()
    {
    	SelectEpisode();
		string episodename = "episode_e206_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE206W2()
    {
    	SelectEpisode();
		string episodename = "episode_e206_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE206W3()
    {
    	SelectEpisode();
		string episodename = "episode_e206_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE206W4()
    {
    	SelectEpisode();
		string episodename = "episode_e206_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE207W1()
    {
    	SelectEpisode();
		string episodename = "episode_e207_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE207W2()
    {
    	SelectEpisode();
		string episodename = "episode_e207_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE207W3()
    {
    	SelectEpisode();
		string episodename = "episode_e207_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE207W4()
    {
    	SelectEpisode();
		string episodename = "episode_e207_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    /// <summary>
    /// Like each English handler, this calls SelectEpisode before any loading, so play time starts
    /// even if the later download fails.
    /// </summary>
    public virtual void ButtonE208W1()
    {
    	SelectEpisode();
		string episodename = "episode_e208_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE208W2()
    {
   		SelectEpisode();
		string episodename = "episode_e208_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE208W3()
    {
    	SelectEpisode();
		string episodename = "episode_e208_w3";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE208W4()
    {
    	SelectEpisode();
		string episodename = "episode_e208_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE209W1()
    {
    	SelectEpisode();
		string episodename = "episode_e209_w1";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    public virtual void ButtonE209W2()
    {
    	SelectEpisode();
		string episodename = "episode_e209_w2";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    /// <summary>
    /// episode_e209_w4 follows the same English routing as the other weekly names.
    /// </summary>
    public virtual void ButtonE209W4()
    {
    	SelectEpisode();
		string episodename = "episode_e209_w4";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    /// <summary>
    /// review_e201 is matched by the review_e test in GoToIntro and stored as the English episode
    /// name.
    /// </summary>
    public virtual void ButtonReviewE201()
    {
    	SelectEpisode();
		string episodename = "review_e201";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
    /// <summary>
    /// In download mode this handler, like all the others, needs Start to have set BundleBaseURL
    /// before the press.
    /// </summary>
    public virtual void ButtonReviewE202()
    {
    	SelectEpisode();
		string episodename = "review_e202";
		if(bDownloadMode)	StartCoroutine_Auto(CheckAssetBundle(episodename)); 
		else GoToIntro(episodename);
    }
}
