/*
 * Loads an episode's asset bundle from the temporary cache as a scene when its saved version
 * matches the World listing, and otherwise fetches it over a raw HTTP socket.
 * CheckOrDown_AssetBundle sets the shared path field that the download and load steps reuse, so it
 * must run first. DownloadingAssetbundle sends the request and reads the header, Update copies
 * body chunks into the file each frame, and WaitForRequest polls bDownloading before saving the
 * version and loading.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO.Compression;
using System.IO;
using System.Net.Sockets;

public class de : MonoBehaviour {
	
	WWW tempWWW;
	AssetBundle myLoadedAssetBundle;
	string host = "assets.example";
  NetworkStream networkStream = null; 
  FileStream fileStream = null;
  Socket client = null;
	int movieindex;
	
	/// <summary>
	/// contentLength comes from the reply header and n counts bytes written; Update resets n once
	/// the body is complete.
	/// </summary>
	uint contentLength = 0;
	int n=0;
	int read = 0;
	byte[] buffer = null;
	float tempA = 0;
	float tempB = 0;

	string path = "";
	
	bool bDownloading = false;
	float  valueDownloading = 0;
	// Use this for initialization
	void Start () {
		Debug.Log("Application.temporaryCachePath = " + Application.temporaryCachePath );

	}
	
	// Update is called once per frame
	void Update () {
		
		if(bDownloading ==true)
		{
			buffer = new byte[4096];
			
			
			// At most one 4096-byte chunk is read per frame, and only when data is waiting, so a
			// 10000-byte body takes at least three reading frames and one more to close.
			if(n < (int)contentLength)
			{
				if(networkStream.DataAvailable)
				{
				  read = networkStream.Read (buffer, 0, buffer.Length);
				  n = n + read;
				  fileStream.Write (buffer, 0, read);  
				  Debug.Log ("Downloaded: " + n + " of " + contentLength + " bytes ...");
				}
			}
			else
			{
				fileStream.Flush ();  
				fileStream.Close ();    
				client.Close ();  			
				n=0;
				read = 0;
				bDownloading = false;
			}
		}
	}
	
	public IEnumerator CheckOrDown_AssetBundle(string episodename)
	{	
		string assetbundlename = null;
		assetbundlename = episodename+"_Android.unity3d";
		
		int version = PlayerPrefs.GetInt(episodename+"_version",1);
		path = Application.temporaryCachePath+"/"+assetbundlename;
		
		if(File.Exists(path)== true)
		{
			Debug.Log("File Exist True");
			
			if(CheckVersion(version,episodename)==true)
			{
				Debug.Log("CheckVersion Pass");
				yield return StartCoroutine(LoadAssetbundle(path, episodename ));
			}
			else 
			{
				Debug.Log("CheckVersion Fail");
				File.Delete(path);
				StartCoroutine(DownloadingAssetbundle (assetbundlename));
			}
		}
		else 
		{
			Debug.Log("File Exist False");
			StartCoroutine (DownloadingAssetbundle(assetbundlename));
		}
 
	}
	
	/// <summary>
	/// Returns true only if some listed entry has this name and this exact version; no matching
	/// entry, or only mismatching ones, gives false.
	/// </summary>
	public bool CheckVersion(int version,string episodename)
	{
		foreach(World.DoraXmlData data  in World.DoraXmlInfos){
			
			if(data.name == episodename)
			{
				if(data.version == version )
				{
					return true;
				}
			}
			
		}
		return false;
	}
	
	public IEnumerator LoadAssetbundle(string url, string episodename)
	{
		System.GC.Collect();
		
		Debug.Log("LoadAssetbundle  "+"file://" +url);
		WWW www = new WWW("file://" +url);
		
		yield return www;
					
		if (www.error == null)
		{
		    Debug.Log("www.error == null");
			
			myLoadedAssetBundle = www.assetBundle;
			
			www.Dispose();
			www = null;
			
		    if(myLoadedAssetBundle == null) 
			{
		        Debug.Log("myLoadedAssetBundle == null");
		        yield break; 
		    }
			
			// Names containing "episode_e" open the scene of the same name; any other, say
			// "episode_a", opens "episode_a_intro". The chosen name is also stored in PlayerPrefs.
			if(episodename.Contains("episode_e"))
		    {
				World.loadedLevelName = episodename;
				PlayerPrefs.SetString("World.loadedLevelName", World.loadedLevelName);
				Debug.Log("World.loadedLevelName"+World.loadedLevelName);
		        Application.LoadLevel(episodename);
		    }
		    else
		    {
				World.loadedLevelName = episodename+"_intro";
				PlayerPrefs.SetString("World.loadedLevelName",World.loadedLevelName);
				Debug.Log("World.loadedLevelName"+World.loadedLevelName);
		        Application.LoadLevel(episodename+"_intro");
		    }
		}
		else
		    Debug.Log(www.error);
		
		
	}
	
	public IEnumerator DownloadingAssetbundle(string filename)
	{
		   client = new Socket (
	            AddressFamily.InterNetwork,
	            SocketType.Stream,
	            ProtocolType.IP);
			   
		// The bundle host is the one World.url_BundleBase names.
		Uri bundleBase = new Uri(World.url_BundleBase);
	    client.Connect (bundleBase.Host, bundleBase.Port); 
	    networkStream = new NetworkStream (client); 
		// Ask for the file, read the reply's header for its length, and open the file it goes to.
		byte[] request = System.Text.Encoding.ASCII.GetBytes("GET " + bundleBase.AbsolutePath + "Android/" + filename + " HTTP/1.1\r\nHost: " + bundleBase.Authority + "\r\nConnection: close\r\n\r\n");
		// The request path appends "Android/" and the file name to the base URL's path, so a base
		// path of "/bundles/" asks for "/bundles/Android/episode_a_Android.unity3d".
		networkStream.Write(request, 0, request.Length);
		// The header is read byte by byte up to its closing blank line, so no body bytes are
		// consumed before Update starts copying.
		string header = "";
		int b;
		while (!header.EndsWith("\r\n\r\n") && (b = networkStream.ReadByte()) >= 0) header += (char)b;
		// The 15-character prefix is cut and the rest trimmed, so "Content-Length: 2048\r" gives
		// 2048; without such a line contentLength keeps its prior value.
		foreach (string line in header.Split('\n'))
			if (line.StartsWith("Content-Length:")) contentLength = uint.Parse(line.Substring(15).Trim());
		fileStream = new FileStream(path, FileMode.Create);
	 
		bDownloading = true;
		yield return StartCoroutine("WaitForRequest",filename);      	
	}
	
	// Waits until Update has written the whole file, keeps its listed version, and opens it as a cached file opens.
	public IEnumerator WaitForRequest(string filename)
	{
		while (bDownloading)
			yield return null;
		// Stripping the suffix added in CheckOrDown_AssetBundle gives back the episode name, whose
		// listed version is then saved so the next CheckVersion passes.
		string episodename = filename.Replace("_Android.unity3d", "");
		foreach (World.DoraXmlData data in World.DoraXmlInfos)
			if (data.name == episodename)
				PlayerPrefs.SetInt(episodename + "_version", data.version);
		yield return StartCoroutine(LoadAssetbundle(path, episodename));
	}
	
	public void Delete_Assetbundle(string episodename)
    {
        string ttpath = Application.temporaryCachePath+"/../UnityCache/Shared";
		Debug.Log(ttpath);
        DirectoryInfo di = new DirectoryInfo( ttpath );

        bool contains = false;
        string deletePath = null;
        foreach(DirectoryInfo dir  in di.GetDirectories())
		{
			Debug.Log(dir);
			
            string[] fileListAfterEncryption = System.IO.Directory.GetFiles(dir.ToString(),"*.*");

            foreach(string file in fileListAfterEncryption)
            {
				Debug.Log(file);
				
                // The match is against each file's full path, and the first subdirectory holding a
                // match is deleted with all its contents; no match deletes nothing.
                if(file.Contains(episodename)==true)
                {
                    contains = true;
                    deletePath = dir.ToString();
					Debug.Log("Contains True "+episodename);
                    break;
                }
            }
			
            if(contains==true)
            {
                break;
            }
		}


        if(contains == true)System.IO.Directory.Delete(deletePath,true);
		
	}	
	
}
