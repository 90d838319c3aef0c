/*
 * Runs the chapter-selection map for one episode. On load it reads which of three chapters are
 * finished from PlayerPrefs keys built from the scene-name prefix. It also records a chapter just
 * reported finished by the Mgr_Episode found on the object tagged AppMgr. Start then launches
 * StartMapIn, which fades the map in, reveals finished-chapter items and chooses one cutscene: an
 * ending, a return scene, or an explain or induce scene. Update turns taps on chapter items into a
 * chapter choice that leads to the map fade-out, and while nobody taps it repeatedly starts
 * CheckEvent to show a hint. Update and these coroutines coordinate only through shared fields:
 * currentCutscene, bCheckEvent, bClickEvent and the two map-out flags.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Controller_MapScene : MonoBehaviour
{
    public Camera cam;
    public Mgr_Episode mgr_Episode;

    public GameObject obj_Map;
    public GameObject obj_MapImage;
    public GameObject obj_ChapterButtons;
    public GameObject obj_Stars;
    public GameObject obj_ClickAction;
    public GameObject obj_TouchEffect;
    
    public AudioSource sound_ButtonClickSuccess;
    public AudioSource sound_ButtonClickFail;

    public String[] sceneNames_Chapter;
    /// <summary>
    /// These cutscene arrays, like effect_SuccessItems, objSuccessItems and chapterItems, are
    /// indexed by the same chapter index as checkSuccessItems.
    /// </summary>
    public GameObject[] cutscenes_SelectChapter;
    public GameObject[] cutscenes_ReturnChapter;
    public GameObject[] cutscenes_InduceChapter;
    public GameObject[] cutscene_Endings;
    public GameObject cutscene_StartSong;
    public GameObject cutscene_Explain;
    public GameObject cutscene_Shout;
    /// <summary>
    /// Update and CheckProcess treat the map as busy while this object is active, so it must be set
    /// before the first Update; Start sets it before its first yield.
    /// </summary>
    public GameObject currentCutscene;


    public GameObject[] chapterButtonImages;
    public GameObject[] chapterButtonOverImages;

    public GameObject[] effect_SuccessItems;

    public GameObject objGroup_ChapterItems;
    public GameObject[] chapterItems;
    public GameObject[] chapterItemScripts;

    public GameObject[] objSuccessItems;
    public GameObject[] objSuccessItemBGs;
    public GameObject objEndingItem;
    public GameObject effectTouchWait;

    /// <summary>
    /// Seconds CheckEvent waits before acting; with the default 5, an idle map shows a hint about
    /// every 5 s plus the length of the cutscene it starts, since Update restarts the check only
    /// once currentCutscene is inactive.
    /// </summary>
    public float eventCheckTime = 5f;
    public GameObject CheckBox_Buttons;



    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// Once set, Update stops handling taps and only starts ProcessMapOut runs.
    /// </summary>
    private bool bMapOutMode;
    /// <summary>
    /// Lets just one ProcessMapOut run start the fade-out.
    /// </summary>
    private bool bMapOutBGStart;
    /// <summary>
    /// Set when a chapter is chosen and never cleared here, so after a choice CheckEvent does
    /// nothing.
    /// </summary>
    private bool bClickEvent;
    /// <summary>
    /// True while a CheckEvent run is pending, and for the first 10 s after Start; Update starts
    /// CheckEvent only while it is false.
    /// </summary>
    private bool bCheckEvent;
    /// <summary>
    /// Index of the chapter reported finished on this load, or -1 when none was.
    /// </summary>
    private int index_SuccessChapter = -1;
    /// <summary>
    /// One flag per success item, sized from objSuccessItems; Start writes indexes 0 to 2, so at
    /// least three items are needed.
    /// </summary>
    private bool[] checkSuccessItems;
    private AsyncOperation async;
    private GameObject currentInduceCutscene;
    private String nowPlayEpisodeName;
    /// <summary>
    /// Number of finished chapters; 0 makes StartMapIn choose the explain cutscene instead of an
    /// induce one.
    /// </summary>
    private int successChapterCount;


    IEnumerator Start()
    {
        var obj_Episode = GameObject.FindWithTag("AppMgr");
        if (obj_Episode != null)
            mgr_Episode = obj_Episode.GetComponent("Mgr_Episode") as Mgr_Episode;

        objGroup_ChapterItems.SetActive(false);
        // The episode name is the scene name up to its first underscore, e.g. a scene named
        // "Ep_Map" gives "Ep"; a name without an underscore is used whole.
        String getEpisodeName = Application.loadedLevelName;
        String[] tmpStr = getEpisodeName.Split("_"[0]);
        nowPlayEpisodeName = tmpStr[0].ToString();
        checkSuccessItems = new bool[objSuccessItems.Length];

        // Saved progress: a key made of the episode name plus "chapterN" holding 1 marks chapter
        // N, flag N-1, as finished.
        String tmpEpName = nowPlayEpisodeName + "chapter1";
        if (PlayerPrefs.HasKey(tmpEpName))
        {
            if (PlayerPrefs.GetInt(tmpEpName) == 1)
            {
                checkSuccessItems[0] = true;
                successChapterCount++;
            }
        }
        tmpEpName = nowPlayEpisodeName + "chapter2";
        if (PlayerPrefs.HasKey(tmpEpName))
        {
            if (PlayerPrefs.GetInt(tmpEpName) == 1)
            {
                checkSuccessItems[1] = true;
                successChapterCount++;
            }
        }
        tmpEpName = nowPlayEpisodeName + "chapter3";
        if (PlayerPrefs.HasKey(tmpEpName))
        {
            if (PlayerPrefs.GetInt(tmpEpName) == 1)
            {
                checkSuccessItems[2] = true;
                successChapterCount++;
            }
        }


        // A chapter just finished in this episode is saved to PlayerPrefs and becomes
        // index_SuccessChapter; "chapter0" instead wipes the saved progress and all flags.
        if (obj_Episode != null && mgr_Episode.nowSuccessEpisodeName != null && mgr_Episode.nowSuccessEpisodeName.ToString() == nowPlayEpisodeName.ToString())
        {
            String tmpSaveChapterName = null;
            Debug.Log("nowSuccessChapterNumber = " + mgr_Episode.nowSuccessChapterNumber.ToString());
            switch (mgr_Episode.nowSuccessChapterNumber.ToString())
            {
                case "chapter0":
                    ReSetEpisodeData();
                    checkSuccessItems[0] = false;
                    checkSuccessItems[1] = false;
                    checkSuccessItems[2] = false;
                    index_SuccessChapter = -1;
                    break;
                case "chapter1":
                    index_SuccessChapter = 0;
                    tmpSaveChapterName = nowPlayEpisodeName + "chapter1";
                    PlayerPrefs.SetInt(tmpSaveChapterName, 1);
                    Debug.Log("tmpSaveChapterName = " + tmpSaveChapterName);
                    checkSuccessItems[0] = true;
                    mgr_Episode.ReSetNameString();
                    successChapterCount++;
                    break;
                case "chapter2":
                    index_SuccessChapter = 1;
                    tmpSaveChapterName = nowPlayEpisodeName + "chapter2";
                    PlayerPrefs.SetInt(tmpSaveChapterName, 1);
                    Debug.Log("tmpSaveChapterName = " + tmpSaveChapterName);
                    checkSuccessItems[1] = true;
                    mgr_Episode.ReSetNameString();
                    successChapterCount++;
                    break;
                case "chapter3":
                    index_SuccessChapter = 2;
                    tmpSaveChapterName = nowPlayEpisodeName + "chapter3";
                    PlayerPrefs.SetInt(tmpSaveChapterName, 1);
                    Debug.Log("tmpSaveChapterName = " + tmpSaveChapterName);
                    checkSuccessItems[2] = true;
                    mgr_Episode.ReSetNameString();
                    successChapterCount++;
                    break;
            }
        }

        var i = 0;

        // Earlier finished items other than the new one are shown at alpha 0 so the fade-in raises
        // them; the new one is left as it is for StartMapIn to reveal with its effect.
        if (mgr_Episode != null)
        {
            for (i = 0; i < checkSuccessItems.Length; i++)
            {

                if (checkSuccessItems[i])
                {
                    if (index_SuccessChapter != i)
                    {
                        objSuccessItems[i].SetActive(true);
                        Color itemColor = objSuccessItems[i].renderer.material.color;
                        itemColor.a = 0f;
                        objSuccessItems[i].renderer.material.color = itemColor;
                    }
                }
                else
                {
                    objSuccessItems[i].SetActive(false);
                }
            }
        }
        else
        {
            // Without a manager every flag is cleared, so no success effect is shown and no ending
            // can be chosen on this load.
            index_SuccessChapter = -1;
            for (i = 0; i < checkSuccessItems.Length; i++)
            {
                checkSuccessItems[i] = false;
            }
        }
   

        // Backgrounds start transparent and are raised by ProcessMapImageFadeIn together with the
        // buttons.
        for (i=0; i<objSuccessItemBGs.Length; i++) 
        {
            objSuccessItemBGs[i].SetActive(true);
            Color bgColor = objSuccessItemBGs[i].renderer.material.color;
            bgColor.a = 0f;
            objSuccessItemBGs[i].renderer.material.color = bgColor;
        }

        obj_Map.SetActive(true);
        obj_Stars.SetActive(true);


        // The start-song cutscene plays first; an explain or induce scene is chosen only after it
        // ends.
        cutscene_StartSong.SetActive(true);
        currentCutscene = cutscene_StartSong;

        StartCoroutine_Auto(StartMapIn());

        // Held true for 10 s so Update does not start a hint check during the opening.
        bCheckEvent = true;
       
        yield return new WaitForSeconds(10);
        bCheckEvent = false;


    }

    IEnumerator StartMapIn()
    {

        // Map image and buttons start transparent; the nested fade returns only when every button
        // is opaque.
        obj_MapImage.SetActive(true);
        Color mapColor = obj_MapImage.renderer.material.color;
        mapColor.a = 0f;
        obj_MapImage.renderer.material.color = mapColor;

        ResetChapterButtonImages();

        yield return StartCoroutine("ProcessMapImageFadeIn");

        int i = 0;

        for (i = 0; i < checkSuccessItems.Length; i++)
        {
            if (checkSuccessItems[i])
            {
                effect_SuccessItems[i].SetActive(true);

            }
        }


        if (index_SuccessChapter != -1) //1개 채움.
        {
            if (mgr_Episode != null)
                mgr_Episode.checkSuccessChapters[index_SuccessChapter] = true;
            // The item is activated and its effect started only if Start left it inactive; the
            // success effect follows 1.5 s later.
            if (!objSuccessItems[index_SuccessChapter].activeSelf)
            {
                objSuccessItems[index_SuccessChapter].SetActive(true);
                objSuccessItems[index_SuccessChapter].SendMessage("StartEffect");

                yield return new WaitForSeconds(1.5f);
                effect_SuccessItems[index_SuccessChapter].SetActive(true);
            }

            // When all chapters are done, CheckSuccessItem also deletes the saved progress, so the
            // next load starts fresh while this one plays the ending for the chapter just
            // finished.
            if (CheckSuccessItem())
            {
                yield return new WaitForSeconds(1);

                cutscene_Endings[index_SuccessChapter].SetActive(true);
                currentCutscene = cutscene_Endings[index_SuccessChapter];
            }
            else
            {
                cutscenes_ReturnChapter[index_SuccessChapter].SetActive(true);
                currentCutscene = cutscenes_ReturnChapter[index_SuccessChapter];
            }

        }
        else //처음에 &(n-1)까지 채워진 상태
        {
            // With no new success this load, ending 0 is used if every flag is set.
            if (CheckSuccessItem())
            {
                yield return new WaitForSeconds(1);

                cutscene_Endings[0].SetActive(true);
                currentCutscene = cutscene_Endings[0];
            }
            else
            {
                // Waits for the start song to end so the next cutscene does not overlap it.
                yield return StartCoroutine("CheckStartSong");
		if (successChapterCount <= 0)
		{
		    print ("currentCutscene = cutscene_Explain");
		    cutscene_Explain.SetActive (true);
		    currentCutscene = cutscene_Explain;
		}
	        else
		{
		    // Picks the lowest-numbered chapter not yet finished.
		    for (i = 0; i < checkSuccessItems.Length; i++)
		    {
                        if (!checkSuccessItems[i])
		        {
		            cutscenes_InduceChapter[i].SetActive(true);
                            currentCutscene = cutscenes_InduceChapter[i];
                            break;
		        }
		    }
		}
            }
        }

        // The chapter item group is enabled only after the fade and the cutscene choice.
        objGroup_ChapterItems.SetActive(true);
     }

    /// <summary>
    /// Polls every 0.2 s, nesting a new run of itself while the start song is still active, and
    /// returns once it is inactive.
    /// </summary>
    IEnumerator CheckStartSong()
    {
        yield return new WaitForSeconds(0.2f);

        if (cutscene_StartSong.activeSelf)
            yield return StartCoroutine("CheckStartSong");


    }


    /// <summary>
    /// Each run waits 0.02 s, adds 0.009 to the map alpha and nests another run; about 112 steps
    /// take it from 0 to 1, roughly 2.2 s or more, since each wait lasts at least one frame.
    /// </summary>
    IEnumerator ProcessMapImageFadeIn() //gradually alpha value increase
    {

        yield return new WaitForSeconds(0.02f);
	    var i =0;
        if(obj_MapImage.renderer.material.color.a < 1.0f)
        {
            Color mapColor = obj_MapImage.renderer.material.color;
            mapColor.a = mapColor.a + 0.009f;
            obj_MapImage.renderer.material.color = mapColor;

            yield return StartCoroutine("ProcessMapImageFadeIn");
        }
        else
        {
            // Once the map is opaque, items, backgrounds and buttons each gain 0.02 per step,
            // about 50 steps from 0, but only the buttons decide when the fade ends.
            Color mapColor = obj_MapImage.renderer.material.color;
            mapColor.a = 1.0f;
            obj_MapImage.renderer.material.color = mapColor;

            int count_Complete = 0;

            for (i = 0; i < objSuccessItems.Length; i++)
            {
                if (objSuccessItems[i].activeSelf)
                {
                    if (objSuccessItems[i].renderer.material.color.a < 1.0f)
                    {
                        Color itemColor = objSuccessItems[i].renderer.material.color;
                        itemColor.a = itemColor.a + 0.02f;
                        objSuccessItems[i].renderer.material.color = itemColor;
                    }
                    else
                    {
                        Color itemColor = objSuccessItems[i].renderer.material.color;
                        itemColor.a = 1.0f;
                        objSuccessItems[i].renderer.material.color = itemColor;
                    }
                }
            }

            for (i = 0; i < objSuccessItemBGs.Length; i++)
            {
                if (objSuccessItemBGs[i].activeSelf)
                {
                    if (objSuccessItemBGs[i].renderer.material.color.a < 1.0f)
                    {
                        Color bgColor = objSuccessItemBGs[i].renderer.material.color;
                        bgColor.a = bgColor.a + 0.02f;
                        objSuccessItemBGs[i].renderer.material.color = bgColor;
                    }
                    else
                    {
                        Color bgColor = objSuccessItemBGs[i].renderer.material.color;
                        bgColor.a = 1.0f;
                        objSuccessItemBGs[i].renderer.material.color = bgColor;
                    }
                }
            }

            for (i = 0; i < chapterButtonImages.Length; i++)
            {
                if (chapterButtonImages[i].renderer.material.color.a < 1.0f)
                {
                    Color buttonColor = chapterButtonImages[i].renderer.material.color;
                    buttonColor.a = buttonColor.a + 0.02f;
                    chapterButtonImages[i].renderer.material.color = buttonColor;
                }
                else
                {
                    Color buttonColor = chapterButtonImages[i].renderer.material.color;
                    buttonColor.a = 1.0f;
                    chapterButtonImages[i].renderer.material.color = buttonColor;
                    count_Complete++;
                }
            }



            // Only buttons are counted, so items or backgrounds that started above 0 are simply
            // clamped to 1 along the way.
            if (count_Complete == chapterButtonImages.Length)
                yield break;
            else
                yield return StartCoroutine("ProcessMapImageFadeIn");
        }
    }

    IEnumerator CheckEvent()
    {
        yield return new WaitForSeconds(eventCheckTime);

        // Runs only until a chapter has been chosen.
        if (!bClickEvent)
        {
            var i =0;
            // With an ending item present, an inactive one leads to the induce cutscene for the
            // first unfinished chapter, and an active one gets the touch-wait effect placed on it.
            if (objEndingItem != null)
            {
                if (!objEndingItem.activeSelf)
                {
                    for(i=0; i<checkSuccessItems.Length;i++)
                    {
                        if(!checkSuccessItems[i])
                        {
                            cutscenes_InduceChapter[i].SetActive(true);
                            currentCutscene = cutscenes_InduceChapter[i];
                            break;
                        }
                    }

                }
                else
                {
                    effectTouchWait.transform.position = objEndingItem.transform.position;
                    Vector3 waitPosition = effectTouchWait.transform.position;
                    // Puts the effect one unit lower in z than the item, at the same x and y.
                    waitPosition.z = effectTouchWait.transform.position.z - 1;
                    effectTouchWait.transform.position = waitPosition;
                    effectTouchWait.SetActive(true);
                }
            }
            else
            {
                if (effectTouchWait != null)
                {

                    effectTouchWait.SetActive(true);
                }
            }
            


        }

        // Clearing bCheckEvent lets Update start the next check once the current cutscene ends; in
        // map-out mode it stays set.
        if (!bMapOutMode)
        {
            bCheckEvent = false;
            yield return null;
        }
        else
            yield return null;

    }

    void Update()
    {
        // Every frame in map-out mode starts one more ProcessMapOut; only the first one that finds
        // bMapOutBGStart set after its 1.3 s delay starts the fade, and clears the flag, so the
        // rest find it cleared.
        if (bMapOutMode)
        {
            StartCoroutine_Auto(ProcessMapOut());
            return;
        }
            

        // A tap is a left mouse press raycast from cam up to 100 units; hits are ignored while the
        // game is paused with timeScale 0.
        if (Input.GetMouseButtonDown(0))
        {
            ray = cam.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 100))
            {
                if (Time.timeScale == 0) return;
                CheckProcess(hit);
            }
        }


        // A new hint check starts only when none is pending and no cutscene is active.
        if (!bCheckEvent && !currentCutscene.activeSelf)
        {
            bCheckEvent = true;

            StartCoroutine("CheckEvent");
        }
    }


    void CheckProcess(RaycastHit hit)
    {
        for (int i = 0; i < checkSuccessItems.Length; i++)
        {

            // chapterItems is searched over the length of checkSuccessItems, so it needs at least
            // that many entries.
            if (hit.transform.gameObject ==
            chapterItems[i])
            {
                // A tap while the current cutscene is active is refused with the fail sound and
                // the item's fail action instead of choosing the chapter.
                if (!currentCutscene.activeSelf)
                {
                    //영역 클릭시 조건문
                   if(mgr_Episode != null)
                       mgr_Episode.index_CurrentChapter = i;

                    bClickEvent = true;
                    cutscenes_SelectChapter[i].SetActive(true);

                    if (obj_TouchEffect != null)
                        Instantiate(obj_TouchEffect, hit.transform.position, Quaternion.identity);

                    if (sound_ButtonClickSuccess != null)
                        sound_ButtonClickSuccess.Play();

                    // Only the tapped item starts its touch action; every other item script is
                    // told to stop.
                    for (int j = 0; j < chapterItemScripts.Length; j++)
                    {
                        if (i == j) chapterItemScripts[j].SendMessage("ActionStart_Touch", SendMessageOptions.DontRequireReceiver);
                        else chapterItemScripts[j].SendMessage("ActionStop", SendMessageOptions.DontRequireReceiver);
                    }
                    obj_ClickAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
                    StartCoroutine_Auto(StartMapOut());

                    break;
                }
                else
                {
                    if (sound_ButtonClickFail != null)
                        sound_ButtonClickFail.Play();

                    chapterItemScripts[i].SendMessage("ActionStart_TouchFail", SendMessageOptions.DontRequireReceiver);
                }

            }
        }
    }

    /// <summary>
    /// Counts set flags; with three flags all set, 3 == 3 deletes the saved chapter keys and
    /// returns true, while any other count returns false and changes nothing. The flags themselves
    /// stay set.
    /// </summary>
    bool CheckSuccessItem()
    {
        int hResult = 0;
        for (int i = 0; i < checkSuccessItems.Length; i++)
        {
            if (checkSuccessItems[i])
                hResult++;
        }
        if (hResult == checkSuccessItems.Length)
        {
            ReSetEpisodeData();

            return true;
        }
        else
            return false;

    }

    /// <summary>
    /// After 2 s it switches Update into map-out mode, arms the single fade-out and stops a pending
    /// CheckEvent; stopping by name works because CheckEvent was started by name.
    /// </summary>
    IEnumerator StartMapOut() // click event
    {
        if(CheckBox_Buttons)
            CheckBox_Buttons.SetActive(false);

        yield return new WaitForSeconds(2);
        bMapOutMode = true;
        bMapOutBGStart = true;
        StopCoroutine("CheckEvent");
    }

    /// <summary>
    /// The delay counts from each run, so the fade begins about 1.3 s after the first frame in
    /// map-out mode.
    /// </summary>
    IEnumerator ProcessMapOut()
    {
        yield return new WaitForSeconds(1.3f);

        if (bMapOutBGStart)
        {
            bMapOutBGStart = false;
            yield return StartCoroutine("ProcessMapImageFadeOut");
        }
    }

    /// <summary>
    /// Each step waits 0.02 s and lowers map and buttons by 0.02, so from full alpha they reach 0
    /// in about 50 steps, roughly 1 s.
    /// </summary>
    IEnumerator ProcessMapImageFadeOut()
    {

        yield return new WaitForSeconds(0.02f);

        // The map image, stars and map root are deactivated only on a step that finds the map
        // alpha already at or below 0.
        if (obj_MapImage.renderer.material.color.a > 0)
        {
            Color mapColor = obj_MapImage.renderer.material.color;
            mapColor.a = mapColor.a - 0.02f;
            obj_MapImage.renderer.material.color = mapColor;
        }
        else
        {
            Color mapColor = obj_MapImage.renderer.material.color;
            mapColor.a = 0f;
            obj_MapImage.renderer.material.color = mapColor;
            obj_MapImage.SetActive(false);
            obj_Stars.SetActive(false);
            obj_Map.SetActive(false);
        }

        int count_Complete = 0;

        for (var i = 0; i < chapterButtonImages.Length; i++)
        {
            // Hover images are hidden again on every step.
            chapterButtonOverImages[i].SetActive(false);

            // Testing >= 0 lets a button dip once below 0, e.g. from 0.0 to -0.02, before the next
            // step clamps it to 0 and counts it complete.
            if (chapterButtonImages[i].renderer.material.color.a >= 0)
            {
                Color buttonColor = chapterButtonImages[i].renderer.material.color;
                buttonColor.a = buttonColor.a - 0.02f;
                chapterButtonImages[i].renderer.material.color = buttonColor;
            }
            else
            {
                Color buttonColor = chapterButtonImages[i].renderer.material.color;
                buttonColor.a = 0f;
                chapterButtonImages[i].renderer.material.color = buttonColor;
                count_Complete++;
            }
        }

        // Once every button is counted the recursion ends; stopping by name stops every running
        // instance started with this name.
        if (count_Complete == chapterButtonImages.Length)
            StopCoroutine("ProcessMapImageFadeOut");
        else
            yield return StartCoroutine("ProcessMapImageFadeOut");
    }

    /// <summary>
    /// Leaves the button parent active but every button image transparent, the starting point
    /// ProcessMapImageFadeIn raises from.
    /// </summary>
    void ResetChapterButtonImages()
    {
        obj_ChapterButtons.SetActive(true);
        var i=0;
        for (i=0; i<chapterButtonImages.Length;i++) //영역선택 다시 감추기.
        {
            Color buttonColor = chapterButtonImages[i].renderer.material.color;
            buttonColor.a = 0f;
            chapterButtonImages[i].renderer.material.color = buttonColor;
        }
    }

    /// <summary>
    /// Deletes the three saved chapter keys for this episode and zeroes successChapterCount;
    /// checkSuccessItems is left to the caller.
    /// </summary>
    void ReSetEpisodeData()
    {
        print ("===ReSetEpisodeData===");
        String tmpEpName = nowPlayEpisodeName + "chapter1";

        if (PlayerPrefs.HasKey(tmpEpName.ToString()))
            PlayerPrefs.DeleteKey(tmpEpName.ToString());

        tmpEpName = nowPlayEpisodeName + "chapter2";

        if (PlayerPrefs.HasKey(tmpEpName.ToString()))
            PlayerPrefs.DeleteKey(tmpEpName.ToString());

        tmpEpName = nowPlayEpisodeName + "chapter3";

        if (PlayerPrefs.HasKey(tmpEpName.ToString()))
            PlayerPrefs.DeleteKey(tmpEpName.ToString());
            
 	successChapterCount = 0;
    }
}
