using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the episode bundles loaded in this run, by url and version, and downloads them through
/// the engine's cache (WWW.LoadFromCacheOrDownload: a bundle already cached at that version is read
/// from disk, not from the server). progress follows the download running now.
/// </summary>
public static class AssetBundleManager
{
	static Dictionary<string, AssetBundle> loadedBundles = new Dictionary<string, AssetBundle>();

	public static float progress;

	// The bundle loaded in this run for this url and version, or null.
	public static AssetBundle getAssetBundle(string url, int version)
	{
		AssetBundle bundle;
		if (loadedBundles.TryGetValue(url + version, out bundle))
			return bundle;
		return null;
	}

	public static IEnumerator downloadAssetBundle(string url, int version)
	{
		string keyName = url + version;
		if (loadedBundles.ContainsKey(keyName) && loadedBundles[keyName])
			yield break;

		while (!Caching.ready)
			yield return null;

		progress = 0;
		WWW www = WWW.LoadFromCacheOrDownload(url, version);
		while (!www.isDone)
		{
			progress = www.progress;
			yield return null;
		}
		progress = 1;

		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("AssetBundleManager download " + url + " : " + www.error);
			www.Dispose();
			yield break;
		}
		loadedBundles[keyName] = www.assetBundle;
		www.Dispose();
	}
}
