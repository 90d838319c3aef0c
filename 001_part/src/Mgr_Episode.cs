using UnityEngine;

/// <summary>
/// The app manager's episode part, on the object tagged "AppMgr", kept across scene loads: which
/// chapter the player picked on the map, the chapter just finished (episode name and "chapterN",
/// which the map saves and then clears), and the scene change the screens ask for.
/// </summary>
[System.Serializable]
public class Mgr_Episode : MonoBehaviour
{
	public int index_CurrentChapter;
	public bool[] checkSuccessChapters = new bool[3];

	// Set when a chapter ends; the map applies them once, then clears them with ReSetNameString.
	public string nowSuccessEpisodeName = string.Empty;
	public string nowSuccessChapterNumber = string.Empty;

	// 2: a native episode scene, 3: an English one.
	public int changeSceneMode;
	public string changeSceneName = string.Empty;

	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public virtual void ReSetNameString()
	{
		nowSuccessEpisodeName = string.Empty;
		nowSuccessChapterNumber = string.Empty;
	}

	public virtual void ResetSuccessChapter()
	{
		for (int i = 0; i < checkSuccessChapters.Length; i++)
			checkSuccessChapters[i] = false;
	}

	public virtual void SetChangeSceneMode(int mode)
	{
		changeSceneMode = mode;
	}

	// The name comes after the mode; it opens the scene.
	public virtual void SetSceneName(string sceneName)
	{
		changeSceneName = sceneName;
		Debug.Log("Mgr_Episode change scene (mode " + changeSceneMode + ") : " + sceneName);
		Application.LoadLevel(sceneName);
	}
}
