/*
 * Runs an intro scene that picks an episode level from the shared World episode names and plays an
 * opening cutscene for it. Start resolves the level and the AppMgr reference, and every later step
 * reads that state. StartTouchCheck starts the delayed ProcessInduce, which uses per-episode
 * PlayerPrefs flags to choose which prompts to show. Update turns taps on the two checkboxes into
 * end cutscenes. ClickEpisode and ClickEnglishEpisode hand the chosen scene to AppMgr or load it
 * directly.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Controller_IntroSystem : MonoBehaviour
{
    public GameObject[] obj_LevelCutscenes;

    public GameObject cutscene_FirstStratLevel01;

    public GameObject cutscene_FirstStratLevel02;

    public GameObject[] cutscenes_StratLevel01;

    public GameObject[] cutscenes_StratLevel02;

    public GameObject[] cutscenes_EndLevel01;

    public GameObject[] cutscenes_EndLevel02;

    public GameObject[] cutscenes_InduceLevel01;

    public GameObject[] cutscenes_InduceLevel02;

    public GameObject[] checkbox_Episode;

    public AudioClip sound_Touch;

    public string str_EpisodeName;

    public string str_EnglishEpisodeName;

    /// <summary>
    /// Looked up once in Start; when it is null, the click handlers load the scene themselves
    /// instead of messaging it.
    /// </summary>
    private GameObject AppMgr;

    /// <summary>
    /// Set to 1 or 2 in Start from the episode name. It stays 0 when a non-empty name matches
    /// neither pattern, and every branch that tests for 1 or 2 then skips it.
    /// </summary>
    private int index_Level;

    public Controller_IntroSystem()
    {
    }

    public new virtual void Start()
    {
        // Both fields start empty, so an empty World name is written back as string.Empty rather
        // than left null.
        this.str_EpisodeName = string.Empty;
        this.str_EnglishEpisodeName = string.Empty;
        this.AppMgr = GameObject.FindWithTag("AppMgr");
        Debug.Log(RuntimeServices.op_Addition("World.selectedEpisodeName = ", World.selectedEpisodeName));
        Debug.Log(RuntimeServices.op_Addition("World.selectedEnglishEpisodeName = ", World.selectedEnglishEpisodeName));
        // The two sync steps keep this object and World consistent. A null or empty World name
        // becomes string.Empty, which ClickEpisode and ClickEnglishEpisode test against. Any other
        // World name is copied into the local field.
        if (RuntimeServices.EqualityOperator(World.selectedEpisodeName, string.Empty) || RuntimeServices.EqualityOperator(World.selectedEpisodeName, null))
        {
            World.selectedEpisodeName = this.str_EpisodeName;
        }
        else
        {
            this.str_EpisodeName = World.selectedEpisodeName;
        }
        if (RuntimeServices.EqualityOperator(World.selectedEnglishEpisodeName, string.Empty) || RuntimeServices.EqualityOperator(World.selectedEnglishEpisodeName, null))
        {
            World.selectedEnglishEpisodeName = this.str_EnglishEpisodeName;
        }
        else
        {
            this.str_EnglishEpisodeName = World.selectedEnglishEpisodeName;
        }
        // Example: "episodeS2_a" has no "episode1" or "episodeS1", but it contains "episodeS2", so
        // index_Level is 2. An empty name gives 1, and "other" leaves it at 0.
        if (RuntimeServices.EqualityOperator(World.selectedEpisodeName, string.Empty) || RuntimeServices.EqualityOperator(World.selectedEpisodeName, null))
        {
            this.index_Level = 1;
        }
        else if (World.selectedEpisodeName.Contains("episode1") || World.selectedEpisodeName.Contains("episodeS1"))
        {
            this.index_Level = 1;
        }
        else if (World.selectedEpisodeName.Contains("episode2") || World.selectedEpisodeName.Contains("episodeS2"))
        {
            this.index_Level = 2;
        }
        // On the very first run, the flag is set at once and the fixed first-start cutscene is
        // shown. Later runs take the random branch below.
        if (PlayerPrefs.GetInt("FirstIntro", 0) == 0)
        {
            PlayerPrefs.SetInt("FirstIntro", 1);
            if (this.index_Level == 1)
            {
                // Index 0 of obj_LevelCutscenes is the level 1 container and index 1 is the level
                // 2 container. The container is activated together with the chosen cutscene.
                this.obj_LevelCutscenes[0].SetActive(true);
                this.cutscene_FirstStratLevel01.SetActive(true);
                return;
            }
            if (this.index_Level == 2)
            {
                this.obj_LevelCutscenes[1].SetActive(true);
                this.cutscene_FirstStratLevel02.SetActive(true);
                return;
            }
            // Level 0 falls back to the level 1 container and first-start cutscene.
            this.obj_LevelCutscenes[0].SetActive(true);
            this.cutscene_FirstStratLevel01.SetActive(true);
            return;
        }
        else
        {
            int num = 0;
            if (this.index_Level == 1)
            {
                this.obj_LevelCutscenes[0].SetActive(true);
                // The integer Random.Range excludes its maximum, so num covers every index from 0
                // to Length-1.
                num = UnityEngine.Random.Range(0, this.cutscenes_StratLevel01.Length);
                this.cutscenes_StratLevel01[num].SetActive(true);
                return;
            }
            if (this.index_Level == 2)
            {
                this.obj_LevelCutscenes[1].SetActive(true);
                num = UnityEngine.Random.Range(0, this.cutscenes_StratLevel02.Length);
                this.cutscenes_StratLevel02[num].SetActive(true);
                return;
            }
            // With an unmatched name, later runs also show the first-start cutscene instead of a
            // random one.
            this.obj_LevelCutscenes[0].SetActive(true);
            this.cutscene_FirstStratLevel01.SetActive(true);
            return;
        }
    }

    /// <summary>
    /// The coroutine is started by its string name, which is the form StopCoroutine uses at the end
    /// of ProcessInduce.
    /// </summary>
    public virtual void StartTouchCheck()
    {
        Debug.Log("StartTouchCheck");
        this.StartCoroutine("ProcessInduce");
    }

    public virtual IEnumerator ProcessInduce()
    {
        Debug.Log("ProcessInduce Start");
        // The prompts appear only after this 5-second delay.
        yield return new WaitForSeconds(5f);
        Debug.Log("ProcessInduce Process");
        Debug.Log(RuntimeServices.op_Addition("ProcessInduce index_Level ", this.index_Level));
        Debug.Log(RuntimeServices.op_Addition("ProcessInduce str_EpisodeName ", this.str_EpisodeName));
        Debug.Log(RuntimeServices.op_Addition("ProcessInduce str_EnglishEpisodeName ", this.str_EnglishEpisodeName));
        if (this.index_Level == 1)
        {
            // For level 1, both prompts are hidden before the played flags are checked, so only
            // the branches below decide which one shows.
            this.cutscenes_InduceLevel01[0].SetActive(false);
            this.cutscenes_InduceLevel01[1].SetActive(false);
            // Each name has a "Play_" flag that defaults to 0. For flags (0,0), both are set and
            // both prompts show. For (0,1), only the first is marked and shown, and for (1,0) only
            // the second. A prompt is shown and a flag written only when that name is non-empty.
            if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EpisodeName), 0) == 0 && PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EnglishEpisodeName), 0) == 0)
            {
                if (!RuntimeServices.EqualityOperator(this.str_EpisodeName, string.Empty))
                {
                    PlayerPrefs.SetInt(RuntimeServices.op_Addition("Play_", this.str_EpisodeName), 1);
                    this.cutscenes_InduceLevel01[0].SetActive(true);
                }
                if (!RuntimeServices.EqualityOperator(this.str_EnglishEpisodeName, string.Empty))
                {
                    PlayerPrefs.SetInt(RuntimeServices.op_Addition("Play_", this.str_EnglishEpisodeName), 1);
                    this.cutscenes_InduceLevel01[1].SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EpisodeName), 0) == 0 && PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EnglishEpisodeName), 0) == 1)
            {
                if (!RuntimeServices.EqualityOperator(this.str_EpisodeName, string.Empty))
                {
                    PlayerPrefs.SetInt(RuntimeServices.op_Addition("Play_", this.str_EpisodeName), 1);
                    this.cutscenes_InduceLevel01[0].SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EpisodeName), 0) == 1 && PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EnglishEpisodeName), 0) == 0)
            {
                if (!RuntimeServices.EqualityOperator(this.str_EnglishEpisodeName, string.Empty))
                {
                    PlayerPrefs.SetInt(RuntimeServices.op_Addition("Play_", this.str_EnglishEpisodeName), 1);
                    this.cutscenes_InduceLevel01[1].SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EpisodeName), 0) == 1 && PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EnglishEpisodeName), 0) == 1)
            {
                // When both are already played, both prompts show again without any flag being
                // written.
                if (!RuntimeServices.EqualityOperator(this.str_EpisodeName, string.Empty))
                {
                    this.cutscenes_InduceLevel01[0].SetActive(true);
                }
                if (!RuntimeServices.EqualityOperator(this.str_EnglishEpisodeName, string.Empty))
                {
                    this.cutscenes_InduceLevel01[1].SetActive(true);
                }
            }
        }
        else if (this.index_Level == 2)
        {
            // Level 2 applies the same flag table to cutscenes_InduceLevel02, but it does not
            // deactivate the two prompts first.
            if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EpisodeName), 0) == 0 && PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EnglishEpisodeName), 0) == 0)
            {
                if (!RuntimeServices.EqualityOperator(this.str_EpisodeName, string.Empty))
                {
                    PlayerPrefs.SetInt(RuntimeServices.op_Addition("Play_", this.str_EpisodeName), 1);
                    this.cutscenes_InduceLevel02[0].SetActive(true);
                }
                if (!RuntimeServices.EqualityOperator(this.str_EnglishEpisodeName, string.Empty))
                {
                    PlayerPrefs.SetInt(RuntimeServices.op_Addition("Play_", this.str_EnglishEpisodeName), 1);
                    this.cutscenes_InduceLevel02[1].SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EpisodeName), 0) == 0 && PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EnglishEpisodeName), 0) == 1)
            {
                if (!RuntimeServices.EqualityOperator(this.str_EpisodeName, string.Empty))
                {
                    PlayerPrefs.SetInt(RuntimeServices.op_Addition("Play_", this.str_EpisodeName), 1);
                    this.cutscenes_InduceLevel02[0].SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EpisodeName), 0) == 1 && PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EnglishEpisodeName), 0) == 0)
            {
                if (!RuntimeServices.EqualityOperator(this.str_EnglishEpisodeName, string.Empty))
                {
                    PlayerPrefs.SetInt(RuntimeServices.op_Addition("Play_", this.str_EnglishEpisodeName), 1);
                    this.cutscenes_InduceLevel02[1].SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EpisodeName), 0) == 1 && PlayerPrefs.GetInt(RuntimeServices.op_Addition("Play_", this.str_EnglishEpisodeName), 0) == 1)
            {
                if (!RuntimeServices.EqualityOperator(this.str_EpisodeName, string.Empty))
                {
                    this.cutscenes_InduceLevel02[0].SetActive(true);
                }
                if (!RuntimeServices.EqualityOperator(this.str_EnglishEpisodeName, string.Empty))
                {
                    this.cutscenes_InduceLevel02[1].SetActive(true);
                }
            }
        }
        // Ends the run that was started by name. After it, the only step left is the log line.
        this.StopCoroutine("ProcessInduce");
        Debug.Log("ProcessInduce Stop");
        yield break;
    }

    public new virtual void Update()
    {
        // GetButton is true on every frame the button is held, so the ray test repeats until a
        // return or release. The ray is cast from the main camera through the pointer and reaches
        // 100 units.
        if (Input.GetButton("Fire1"))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit raycastHit = default(RaycastHit);
            if (Physics.Raycast(ray, out raycastHit, 100f))
            {
                // Hits are matched by the hit object's name, not by its tag or a component.
                if (raycastHit.transform.name == "EpisodeCheckBox")
                {
                    AudioSource.PlayClipAtPoint(this.sound_Touch, Vector3.zero);
                    if (this.index_Level == 1)
                    {
                        // Element 0 of the level's end cutscenes belongs to the episode box and
                        // element 1 to the English box. The level's checkbox entry is then hidden.
                        this.cutscenes_EndLevel01[0].SetActive(true);
                        this.checkbox_Episode[0].SetActive(false);
                        return;
                    }
                    if (this.index_Level == 2)
                    {
                        this.cutscenes_EndLevel02[0].SetActive(true);
                        this.checkbox_Episode[1].SetActive(false);
                        return;
                    }
                }
                else if (raycastHit.transform.name == "EnglishCheckBox")
                {
                    // Same as the episode box, but it activates end cutscene 1 for the level. With
                    // index_Level 0, neither box does anything beyond playing the sound.
                    AudioSource.PlayClipAtPoint(this.sound_Touch, Vector3.zero);
                    if (this.index_Level == 1)
                    {
                        this.cutscenes_EndLevel01[1].SetActive(true);
                        this.checkbox_Episode[0].SetActive(false);
                        return;
                    }
                    if (this.index_Level == 2)
                    {
                        this.cutscenes_EndLevel02[1].SetActive(true);
                        this.checkbox_Episode[1].SetActive(false);
                    }
                }
            }
        }
    }

    public virtual void ClickEpisode()
    {
        // Exits when Start stored string.Empty in World because no episode was selected.
        if (RuntimeServices.EqualityOperator(World.selectedEpisodeName, string.Empty))
        {
            return;
        }
        // Example: "episode1_x" becomes "episode1_x_chapter0". The result is kept in World and
        // saved to PlayerPrefs under a fixed key.
        World.loadedLevelName = RuntimeServices.op_Addition(this.str_EpisodeName, "_chapter0");
        PlayerPrefs.SetString("World.loadedLevelName", World.loadedLevelName);
        Debug.Log(RuntimeServices.op_Addition("World.loadedLevelName ", World.loadedLevelName));
        // DontRequireReceiver lets these messages pass silently when no script handles them.
        GameObject gameObject = GameObject.FindGameObjectWithTag("QuickMenu");
        if (gameObject != null)
        {
            gameObject.SendMessage("Show_Button_I", SendMessageOptions.DontRequireReceiver);
            Debug.Log("Show_Button_I");
        }
        if (this.AppMgr != null)
        {
            // Mode 2 together with the chapter0 scene name goes to AppMgr, and the method returns.
            // Without AppMgr the scene is loaded here.
            this.AppMgr.SendMessage("SetChangeSceneMode", 2, SendMessageOptions.DontRequireReceiver);
            this.AppMgr.SendMessage("SetSceneName", RuntimeServices.op_Addition(this.str_EpisodeName, "_chapter0"), SendMessageOptions.DontRequireReceiver);
            return;
        }
        Application.LoadLevel(World.loadedLevelName);
    }

    public virtual void ClickEnglishEpisode()
    {
        // Skips everything when no English episode name is set.
        if (RuntimeServices.EqualityOperator(World.selectedEnglishEpisodeName, string.Empty))
        {
            return;
        }
        World.loadedLevelName = this.str_EnglishEpisodeName;
        PlayerPrefs.SetString("World.loadedLevelName", World.loadedLevelName);
        AssetBundle assetBundle = null;
        string name = null;
        // Example: a name "e1" gives "Android/e1_Android.unity3d", appended to
        // World.url_BundleBase.
        name = RuntimeServices.op_Addition("Android/", World.loadedLevelName) + "_Android.unity3d";
        string url = World.url_BundleBase + name;
        // The bundle version is read from "<name>_version" in PlayerPrefs and defaults to 1.
        int version = PlayerPrefs.GetInt(RuntimeServices.op_Addition(World.loadedLevelName, "_version"), 1);
        assetBundle = AssetBundleManager.getAssetBundle(url, version);
        Debug.Log(RuntimeServices.op_Addition("World.loadedLevelName", World.loadedLevelName));
        // The episode start is announced to a scene object found by name, if one exists.
        GameObject gameObject = GameObject.Find("SOLVERELPlatform");
        if (gameObject != null)
        {
            gameObject.SendMessage("StartEpisode", World.loadedLevelName, SendMessageOptions.DontRequireReceiver);
        }
        GameObject gameObject2 = GameObject.FindGameObjectWithTag("QuickMenu");
        if (gameObject2 != null)
        {
            gameObject2.SendMessage("Show_Button_I", SendMessageOptions.DontRequireReceiver);
            Debug.Log("Show_Button_I");
        }
        // Only names containing "review_e" get the "_chapter0" suffix. The field itself is
        // changed, while World.loadedLevelName keeps the unsuffixed name.
        if (this.str_EnglishEpisodeName.Contains("review_e"))
        {
            this.str_EnglishEpisodeName = RuntimeServices.op_Addition(this.str_EnglishEpisodeName, "_chapter0");
        }
        if (this.AppMgr != null)
        {
            // Mode 3 marks the English path, as opposed to mode 2 in ClickEpisode.
            this.AppMgr.SendMessage("SetChangeSceneMode", 3, SendMessageOptions.DontRequireReceiver);
            this.AppMgr.SendMessage("SetSceneName", this.str_EnglishEpisodeName, SendMessageOptions.DontRequireReceiver);
            return;
        }
        // Without AppMgr, the possibly suffixed name is loaded directly.
        Application.LoadLevel(this.str_EnglishEpisodeName);
    }

    public new virtual void Main()
    {
    }
}
