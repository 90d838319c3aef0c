/*
 * Runs a round-based game, one round per cloth, in which the player taps the right box and then
 * drags that cloth's buttons onto target spots. Start shuffles all cloth-aligned arrays together
 * and starts round 0. Each round then runs through StartBoxTouchStartScenes, AskCorrectBox, the
 * box taps in Update, SetGameConAfterSuccess and AnnounceAlphabet, ZoomInCamera, the button drags
 * in Update, ProcessAfterButtonMoveToDest, MoveCamOriginPosition and MoveCamNextPosition, which
 * advances gamePlayCnt and starts the next round. Some of these steps are chained by iTween
 * oncomplete callbacks or Invoke, and the rest have no caller in this class. isBoxSelectMode picks
 * which half of Update runs, and isTouchEnable and checkTime gate input and the idle wait scenes.
 */
using UnityEngine; 

public class ButtonSettingGame_E206_W4 : MonoBehaviour
{
    /// <summary>
    /// Each round uses clothes[gamePlayCnt]. boxes, boxesTouchInduceEffs, boxesTouchEffs,
    /// introduceAlphabetScenes, announceAlphabetScenes, boxOpenScenes, boxCloseScenes,
    /// boxFailScenes and emphasisEffs use the same index, so each needs at least clothes.Length
    /// entries for the shuffle in Start.
    /// </summary>
    public GameObject[] clothes;
    /// <summary>
    /// Button set for the current cloth, chosen in ZoomInCamera from the cloth's name;
    /// buttonShowPositions needs at least as many entries.
    /// </summary>
    GameObject[] buttons;
    public GameObject[] boxes;
    public GameObject[] vButtons;       // Alphabet V에 해당하는 button들 gameobject[]
    public GameObject[] wButtons;       // Alphabet W에 해당하는 button들 gameobject[]
    public GameObject[] xButtons;       // Alphabet X에 해당하는 button들 gameobject[]
    public GameObject[] yButtons;       // Alphabet Y에 해당하는 button들 gameobject[]
    public GameObject[] zButtons;       // Alphabet Z에 해당하는 button들 gameobject[]
    public GameObject conbeyorbelt;
    public GameObject shadowPlane;

    public GameObject[] boxesTouchInduceEffs;       //box을 터칭해야 한다는 것을 유도하는 이펙트
    public GameObject[] boxesTouchEffs;             //box을 터칭시 나오는 이펙트
    public GameObject dragInduceEff;                //drag를 유도하는 이펙트
    public GameObject dragSuccessEff;                //drag성공함을 나타내는 이펙트
    public GameObject[] emphasisEffs;

    public GameObject actorCam;
    public GameObject[] boxTouchStartScenes;            //box을 터치해야만 게임이 시작된다는것을 알려주는 cutscene
    public GameObject[] introduceAlphabetScenes;        //옷의 멈추고, 알파뱃을 소개하는 cutscene
    public GameObject[] introWaitScenes;                //keep_- box, box keep- 을 계속 말하는 cutscene
    public GameObject[] correctReactionScenes;          //올바른 반응의 cutscene
    public GameObject[] correctReactionScenesAfterFirstTime;    //올바른 반응의 cutscene(첫 올바른 터치후)
    public GameObject[] announceAlphabetScenes;         //box가 선택된후, 알파벳을 말하며 가상의 도끼등장 cutscene
    public GameObject[] incorrectReactionScenes;        //정답이 아닌 box선택후의 cutscene
    public GameObject[] clothCompleteReactionScenes;    //옷 생산 완료후 반응의 cutscene
    public GameObject[] dragWaitScenes;                 //대기시 콘베어벨트를 꾹 눌러라 또는 단추를 움직이라는 cutscene
    public GameObject[] boxOpenScenes;
    public GameObject[] boxCloseScenes;

    public GameObject[] boxFailScenes;
    public GameObject endScene;                     //엔딩씬

    public Transform gameObjsMoveWithCam;           //카메라가 움직일때 같이 움직이는 gameobjs들을 갖는 부모
	
	/// <summary>
	/// buttonShowPositions[i] is where buttons[i] appears; buttonDestPositions are the collider
	/// targets the buttons are dropped on.
	/// </summary>
	public Transform[] buttonShowPositions;
    public Transform[] buttonDestPositions;

    /// <summary>
    /// One camera stop per round, indexed by gamePlayCnt, so this needs an entry for every cloth.
    /// </summary>
    public Transform[] camPositions;
    public Transform camZoomInPos;
    public Transform camZoomOutPos;
    public Transform shadowPlaneUpPos;
    public Transform shadowPlaneDownPos;

    public AudioSource touchSound;                  //버튼 터치시 발생되는소리

    Vector3[] clothesPos;           //섞기 전 옷의 원래 위치
    Vector3 hitObjOriginPos;        //드래그 시작시 hit된 게임오브젝의 원래위치

    Camera cam;
    bool isBoxSelectMode;           //box가 선택되어질때까지 true
    bool isTouchEnable;
    bool isDrag;                    //드래그 시작되면 true, 드래그중에는 변경하지 않음, 드래깅이 완료되면 false로 변경

    /// <summary>
    /// Holds the time touch was last enabled. float.MaxValue turns the idle check off, because
    /// MaxValue + 10 still rounds to MaxValue and never falls below Time.time.
    /// </summary>
    float checkTime = float.MaxValue; // 'Attract' scene을 체크해야 하는 시간

    /// <summary>
    /// Index of the current round and of the cloth in play; only MoveCamNextPosition advances it.
    /// </summary>
    int gamePlayCnt;
                        
    /// <summary>
    /// Buttons placed on the current cloth so far; ZoomInCamera resets it, and each placement
    /// passes its value to its tween callback.
    /// </summary>
    int correctButtonDragCnt;           
    /// <summary>
    /// Also serves as the loop variable when a drag is released.
    /// </summary>
    int buttonDestPositionsIndex;       

    Ray ray;
    RaycastHit hit;                     
    /// <summary>
    /// Object hit by the latest tap; during a drag it is the button being moved.
    /// </summary>
    GameObject hitObj;                  

    /// <summary>
    /// The live drag-hint clone; at most one exists at a time.
    /// </summary>
    GameObject dragInduceEffClone;

    void Start()
    {
        Input.multiTouchEnabled = false;

        //카메라 캐싱
        cam = actorCam.transform.GetChild(0).GetChild(0).camera;
	
        //clothes를 완전 랜덤으로 섞는다.            
          
        //옷 위치 캐싱
        clothesPos = new Vector3[clothes.Length];
        for (int i = 0; i < clothesPos.Length; ++i)
        {
            clothesPos[i] = clothes[i].transform.position;
        }

        //옷 섞기
        for (int i = 0; i < clothes.Length; ++i)
        {
            // Each pass swaps one random pair of indices, possibly the same index twice, in every
            // cloth-aligned array at once, so entry i of each array stays tied to the same cloth;
            // e.g. swapping 0 and 2 gives clothes[0] and boxes[0] the old index-2 pair.
            int randchoice = Random.Range(0, clothes.Length);
            int randchoice2 = Random.Range(0, clothes.Length);

            GameObject temporary = clothes[randchoice];
            clothes[randchoice] = clothes[randchoice2];
            clothes[randchoice2] = temporary;

            temporary = boxes[randchoice];
            boxes[randchoice] = boxes[randchoice2];
            boxes[randchoice2] = temporary;

            temporary = boxesTouchInduceEffs[randchoice];
            boxesTouchInduceEffs[randchoice] = boxesTouchInduceEffs[randchoice2];
            boxesTouchInduceEffs[randchoice2] = temporary;

            temporary = boxesTouchEffs[randchoice];
            boxesTouchEffs[randchoice] = boxesTouchEffs[randchoice2];
            boxesTouchEffs[randchoice2] = temporary;

            temporary = introduceAlphabetScenes[randchoice];
            introduceAlphabetScenes[randchoice] = introduceAlphabetScenes[randchoice2];
            introduceAlphabetScenes[randchoice2] = temporary;

            temporary = announceAlphabetScenes[randchoice];
            announceAlphabetScenes[randchoice] = announceAlphabetScenes[randchoice2];
            announceAlphabetScenes[randchoice2] = temporary;

            temporary = boxOpenScenes[randchoice];
            boxOpenScenes[randchoice] = boxOpenScenes[randchoice2];
            boxOpenScenes[randchoice2] = temporary;

            temporary = boxCloseScenes[randchoice];
            boxCloseScenes[randchoice] = boxCloseScenes[randchoice2];
            boxCloseScenes[randchoice2] = temporary;

            temporary = boxFailScenes[randchoice];
            boxFailScenes[randchoice] = boxFailScenes[randchoice2];
            boxFailScenes[randchoice2] = temporary;

            temporary = emphasisEffs[randchoice];
            emphasisEffs[randchoice] = emphasisEffs[randchoice2];
            emphasisEffs[randchoice2] = temporary;
        }
        //옷 위치 재조정
        for (int i = 0; i < clothes.Length; ++i)
        {
            // Puts the shuffled clothes back on the cached slot positions, so slot i keeps its
            // place while the cloth in it changes.
            clothes[i].transform.position = clothesPos[i];
        }
        //구성요소들 카메라 자식으로 넣기
        foreach (GameObject box in boxes)
        {
            // Parenting these under gameObjsMoveWithCam lets MoveCamNextPosition shift them all
            // with one MoveBy per round.
            box.transform.parent = gameObjsMoveWithCam;
        }
        foreach (Transform trans in buttonShowPositions)
        {
            trans.parent = gameObjsMoveWithCam;
        }
        camZoomInPos.parent = gameObjsMoveWithCam;
        camZoomOutPos.parent = gameObjsMoveWithCam;

        shadowPlane.transform.parent = gameObjsMoveWithCam;

        shadowPlaneUpPos.parent = gameObjsMoveWithCam;
        shadowPlaneDownPos.parent = gameObjsMoveWithCam;

        
        // Round 0 starts at once, with the camera still at its first stop.
        StartBoxTouchStartScenes();
    }

    void Update()
    {
        // Runs every frame in both modes and does nothing while checkTime is float.MaxValue.
        PlayWaitScene();        //일정시간 후 대기 씬 플레이

        if(isBoxSelectMode)
        {
            if ( Input.GetMouseButtonDown(0) && isTouchEnable)
            {
                ray = cam.ScreenPointToRay(Input.mousePosition);

                if ( Physics.Raycast(ray, out hit))
                {
                    hitObj = hit.transform.gameObject;

                    // Only boxes[gamePlayCnt] is correct; because the shuffle moved boxes together
                    // with clothes, this is the box that belongs to the current cloth.
                    if(hitObj == boxes[gamePlayCnt])                        //올바른 box hit
                    {
                        //게임 관련 함수
                        SetIsTouchDisable();
                        StopWaitScene();

                        //그래픽 관련                        
                        for(int i=0; i<boxes.Length; ++i) 
                        {
                            // Every box is switched off so no further box taps count in this
                            // round.
                            boxes[i].collider.enabled = false;
                            boxesTouchInduceEffs[i].SetActive(false);
                        }
                        boxesTouchEffs[gamePlayCnt].SetActive(true);
                        // Leaving box-select mode happens later, in SetGameConAfterSuccess, not
                        // here.
                        correctReactionScenes[Random.Range(0, correctReactionScenes.Length)].SetActive(true);

                    }
                    else//올바르지 않은 box hit
                    {
                        // A wrong box disables only itself, so the player can keep trying the
                        // remaining boxes. Touch is turned off here and must be enabled again
                        // before the next tap counts.
                        for (int i = 0; i < boxes.Length; ++i)
                        {
                            if (hitObj == boxes[i])
                            {
                                SetIsTouchDisable();
                                StopWaitScene();

                                boxesTouchInduceEffs[i].SetActive(false);                                
                                hitObj.collider.enabled = false;
                                boxFailScenes[i].SetActive(true);
                                incorrectReactionScenes[Random.Range(0, incorrectReactionScenes.Length)].SetActive(true);
                                break;
                            }
                        }                     
                        
                    }
                }
            }
        }
        else//drag 시작
        {
            //button 클릭시
            if (Input.GetMouseButtonDown(0) && isTouchEnable)
            {
                ray = cam.ScreenPointToRay(Input.mousePosition);                

                if (Physics.Raycast(ray, out hit))
                {
                    hitObj = hit.transform.gameObject;

                    // Only buttons of the current cloth's set can be picked up.
                    for (int i = 0; i < buttons.Length; ++i)
                    {
                        if(buttons[i] == hitObj)
                        {
                            touchSound.Play();

                            hitObjOriginPos = hitObj.transform.position;        //원래 자리 저장
                            // The dragged button's collider is turned off so the release raycast
                            // hits the destination under it rather than the button itself.
                            hitObj.collider.enabled = false;
                            isDrag = true;
                            
                            //게임 관련 함수들
                            SetIsTouchDisable();
                            StopWaitScene();

                            break;
                        }
                    }
                }
            }
            //button drag시
            else if (Input.GetMouseButton(0) && isDrag)                    
            {
                // Reuses the button's own screen depth from WorldToScreenPoint, so it follows the
                // pointer at a constant distance from the camera.
                hitObj.transform.position = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, cam.WorldToScreenPoint(hitObj.transform.position).z));                
            }
            //drag 끝
            else if (Input.GetMouseButtonUp(0) && isDrag)                   
            {
                ray = cam.ScreenPointToRay(Input.mousePosition);
                                
                if (Physics.Raycast(ray, out hit))
                {
                    // Any free destination is accepted; the first one whose object was hit is
                    // used.
                    for (buttonDestPositionsIndex = 0; buttonDestPositionsIndex < buttonDestPositions.Length; ++buttonDestPositionsIndex)
                    {
                        if (hit.transform.gameObject == buttonDestPositions[buttonDestPositionsIndex].gameObject)
                        {
                            // Disabling the taken destination stops a second button from landing
                            // on it.
                            hit.transform.gameObject.collider.enabled = false;
                            // Parenting to the cloth makes the placed button move with the cloth
                            // from now on.
                            hitObj.transform.parent = clothes[gamePlayCnt].transform;

                            correctReactionScenes[Random.Range(0, correctReactionScenes.Length)].SetActive(true);
                            correctButtonDragCnt++;

                            GameObject dragSuccessEffClone = Instantiate(dragSuccessEff, buttonDestPositions[buttonDestPositionsIndex].position,
                                                                             dragSuccessEff.transform.rotation);
                            dragSuccessEffClone.SetActive(true);

                            // The tween passes the count as it stood at this drop, so only the
                            // callback of the final placement receives buttons.Length.
                            iTween.MoveTo(hitObj, iTween.Hash("position", buttonDestPositions[buttonDestPositionsIndex], "time", 1f, "oncomplete", "ProcessAfterButtonMoveToDest",
                                                              "oncompleteparams", correctButtonDragCnt, "oncompletetarget", gameObject));
                            // Example with 3 buttons: drops 1 and 2 turn touch back on, while drop
                            // 3 leaves it off and ProcessAfterButtonMoveToDest(3) ends the cloth.
                            if(correctButtonDragCnt < buttons.Length)
                            SetIsTouchEnable();
                            break;
                        }
                        else
                        {
                             // A miss is reported only after the last destination fails to match,
                             // so one drop gives at most one incorrect reaction.
                             if(buttonDestPositionsIndex == buttonDestPositions.Length - 1)
                             {
                                 incorrectReactionScenes[Random.Range(0, incorrectReactionScenes.Length)].SetActive(true);
                                 hitObj.transform.position = hitObjOriginPos;
                                 hitObj.collider.enabled = true;
                             }
                        }
                    }
                }
                else
                {
                    // Releasing over nothing also sends the button back to where the drag started.
                    incorrectReactionScenes[Random.Range(0, incorrectReactionScenes.Length)].SetActive(true);
                    hitObj.transform.position = hitObjOriginPos;
                    hitObj.collider.enabled = true;                            
                }

                // Reset on every release, whatever the outcome.
                isDrag = false;
                hitObj = null;
            }
        }
    }

    //script로 인해 Play되는 Cutscene 용 Function
    void IntroduceAlphabet()
    {
        introduceAlphabetScenes[gamePlayCnt].SetActive(true);
    }

    void AskCorrectBox()
    {
        // Re-enables every box, including those switched off by earlier wrong taps. Box-select
        // mode is set before touch is enabled, so SetDragInduceEff creates no drag hint.
        for (int i = 0; i < boxesTouchInduceEffs.Length; ++i)
        {
            boxesTouchInduceEffs[i].SetActive(true);
            boxes[i].collider.enabled = true;
        }
        isBoxSelectMode = true;
        SetIsTouchEnable();
    }

    void AnnounceAlphabet()
    {
        // Only round 0 plays the per-cloth announce scene; round 1 plays
        // correctReactionScenesAfterFirstTime[0], and every round from the third on plays index 1.
        if (gamePlayCnt == 0)
        {
            CutsceneStep[] steps = announceAlphabetScenes[gamePlayCnt].GetComponent<CutsceneMgr>().steps;
            // The zoom transforms ride on gameObjsMoveWithCam, so MoveTo steps that target them
            // get their stored pos copied from the transform's current position before the scene
            // is activated.
            foreach (CutsceneStep step in steps)
            {
                if (step.action == CutsceneStep.Action.MoveTo)
                {
                    if (step.target == camZoomInPos)
                    {
                        step.pos = camZoomInPos.position;
                    }
                    else if (step.target == camZoomOutPos)
                    {
                        step.pos = camZoomOutPos.position;
                    }
                }
            }
            
            announceAlphabetScenes[gamePlayCnt].SetActive(true);

        }
        else if (gamePlayCnt == 1)
        {
            correctReactionScenesAfterFirstTime[0].SetActive(true);
        }
        else
        {
            correctReactionScenesAfterFirstTime[1].SetActive(true);
        }

        
    }

    void SetGameConAfterSuccess()     
    {
        // The guard means only the first call in a round leaves box-select mode and announces;
        // later calls do nothing until AskCorrectBox sets the mode again.
        if(isBoxSelectMode)
        {
            isBoxSelectMode = false;
            AnnounceAlphabet();
        }
    }

    void ZoomInCamera()
    {
        correctButtonDragCnt = 0;

        // The third '_'-separated part of the cloth's name picks the set, e.g. a name A_B_W splits
        // into A, B and W and selects wButtons; names need at least three parts.
        switch (clothes[gamePlayCnt].name.Split('_')[2])//옷의 이니셜에 맞는 버튼들
        {
            case "V":
                buttons = vButtons;
                break;
            case "W":
                buttons = wButtons;
                break;
            case "X":
                buttons = xButtons;
                break;
            case "Y":
                buttons = yButtons;
                break;
            case "Z":
                buttons = zButtons;
                break;                
        }


        OpenBox();
        // The close scene follows the open scene one second later.
        Invoke("CloseBox", 1f);

        for (int i = 0; i < buttons.Length; ++i)
        {
            iTween.MoveTo(buttons[i], iTween.Hash("position", buttonShowPositions[i], "time", 2f));
        }

        for (int i = 0; i < buttonDestPositions.Length; ++i)
        {
            // Turns destinations back on after the previous round switched them off.
            buttonDestPositions[i].collider.enabled = true;
        }

        iTween.MoveTo(shadowPlane, iTween.Hash("position", shadowPlaneDownPos, "time", 0.5f, "easetype", "linear"));
        // Touch is enabled only when the camera arrives two seconds later, which also starts the
        // idle timer and the drag hint.
        iTween.MoveTo(actorCam, iTween.Hash("position", camZoomInPos, "time", 2f, "oncomplete", "SetIsTouchEnable", "oncompletetarget", gameObject));
    }

    void OpenBox()
    {
        boxOpenScenes[gamePlayCnt].SetActive(true);
    }

    void CloseBox()
    {
        boxCloseScenes[gamePlayCnt].SetActive(true);
    }

    //버튼 드래그 끝난후의 function
    void ActivateEmphasisEff()
    {
        // Shows the emphasis effect of the current cloth; DeactivateEmphasisEff hides it again.
        emphasisEffs[gamePlayCnt].SetActive(true);
    }
    void DeactivateEmphasisEff()
    {
        emphasisEffs[gamePlayCnt].SetActive(false);
    }

    void ProcessAfterButtonMoveToDest(int index)
    {
        // Only the callback carrying the final count finishes the cloth; earlier placements do
        // nothing here.
        if (index == buttons.Length)
        {
            clothCompleteReactionScenes[Random.Range(0, clothCompleteReactionScenes.Length)].SetActive(true);
            iTween.MoveTo(shadowPlane, iTween.Hash("position", shadowPlaneUpPos, "time", 0.5f, "easetype", "linear"));
            
        }
    }

    void MoveCamOriginPosition()
    {
        // After the one-second zoom-out, the chain continues in MoveCamNextPosition.
        iTween.MoveTo(actorCam, iTween.Hash("position", camZoomOutPos.position, "time", 1f, "oncomplete", "MoveCamNextPosition", "oncompletetarget", gameObject));
    }

    void MoveCamNextPosition()
    {
        // Example with 3 clothes: after the third round gamePlayCnt becomes 3, the end scene plays
        // and this object is deactivated, which stops Update.
        gamePlayCnt++;

        if (gamePlayCnt == clothes.Length)
        {
            endScene.SetActive(true);
            gameObject.SetActive(false);
            return;
        }

        foreach (Transform trans in buttonDestPositions)
        {
            // Destinations are not under gameObjsMoveWithCam, so they are shifted by the offset
            // between the previous and the next cloth to sit on the new cloth.
            iTween.MoveBy(trans.gameObject, iTween.Hash("amount", clothes[gamePlayCnt].transform.position - clothes[gamePlayCnt - 1].transform.position,
                                                     "time", 2f, "easetype", "linear"));
        }
        // Moves boxes, show positions, zoom points and the shadow plane by the camera's step
        // between stops, keeping their place relative to the camera.
        iTween.MoveBy(gameObjsMoveWithCam.gameObject, iTween.Hash("amount", camPositions[gamePlayCnt].position - camPositions[gamePlayCnt - 1].position,
                                                     "time", 2f, "easetype", "linear"));

        // The conveyor runs during the two-second move, and StartBoxTouchStartScenes stops it when
        // the camera arrives.
        iTween.MoveTo(actorCam, iTween.Hash("position", camPositions[gamePlayCnt].position, "time", 2f, "oncomplete", "StartBoxTouchStartScenes", "oncompletetarget", gameObject, "easetype", "linear"));
        conbeyorbelt.animation.Play();
        conbeyorbelt.audio.Play();
    }

    void StartBoxTouchStartScenes()
    {
        conbeyorbelt.animation.Stop();
        conbeyorbelt.audio.Stop();

        // Round 0 plays its scene unchanged. Rounds 1 and later first refresh the MoveTo positions
        // of the moved zoom transforms, and every round from the third on reuses
        // boxTouchStartScenes[2].
        if (gamePlayCnt == 0)
        {
            boxTouchStartScenes[0].SetActive(true);
        }
        else if(gamePlayCnt == 1)
        {            
            CutsceneStep[] steps = boxTouchStartScenes[1].GetComponent<CutsceneMgr>().steps;
            foreach (CutsceneStep step in steps)
            {
                if (step.action == CutsceneStep.Action.MoveTo)
                {
                    if (step.target == camZoomInPos)
                    {
                        step.pos = camZoomInPos.position;
                    }
                    else if (step.target == camZoomOutPos)
                    {
                        step.pos = camZoomOutPos.position;
                    }
                }
            }

            boxTouchStartScenes[1].SetActive(true);
        }
        else
        {            
            CutsceneStep[] steps = boxTouchStartScenes[2].GetComponent<CutsceneMgr>().steps;
            foreach (CutsceneStep step in steps)
            {
                if (step.action == CutsceneStep.Action.MoveTo)
                {
                    if (step.target == camZoomInPos)
                    {
                        step.pos = camZoomInPos.position;
                    }
                    else if (step.target == camZoomOutPos)
                    {
                        step.pos = camZoomOutPos.position;
                    }
                }
            }
            
            boxTouchStartScenes[2].SetActive(true);
        }        
    }

    /// <summary>
    /// 10초간 터치가 없으면 Attract(대기) 씬을 무작위로 호출한다.
    /// </summary>
    void PlayWaitScene()        
    {
        // Example: touch enabled at t = 5 sets checkTime to 5, so a wait scene starts on the first
        // frame after t = 15.
        if (checkTime + 10.0f < Time.time)
        {
            // Reset first, so the scene plays once per enable and not on every frame.
            SetCheckTimeFloatMax();

            if(isBoxSelectMode)
            {
                introWaitScenes[Random.Range(0, introWaitScenes.Length)].SetActive(true);
            }
            else
            {
                dragWaitScenes[Random.Range(0, dragWaitScenes.Length)].SetActive(true);
            }
        }
    }

    void StopWaitScene()        //Cutscene이 Play되었을 때 모든 wait씬 exit
    {
        // Only the first active wait scene of the current mode is ended; its actors' audio is
        // stopped before EndCutscene is sent to it.
        if (isBoxSelectMode)
        {
            foreach (GameObject waitScene in introWaitScenes)
            {
                if (waitScene.activeSelf)
                {
                    CutsceneStep[] steps = waitScene.GetComponent<CutsceneMgr>().steps;
                    foreach (CutsceneStep step in steps)
                    {
                        if (step.actor)
                        {
                            step.actor.audio.Stop();
                        }
                    }
                    waitScene.SendMessage("EndCutscene", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            }
        }
        else
        {
            foreach (GameObject waitScene in dragWaitScenes)
            {
                if (waitScene.activeSelf)
                {
                    CutsceneStep[] steps = waitScene.GetComponent<CutsceneMgr>().steps;
                    foreach (CutsceneStep step in steps)
                    {
                        if (step.actor)
                        {
                            step.actor.audio.Stop();
                        }
                    }
                    waitScene.SendMessage("EndCutscene", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Enabling touch always restarts the ten-second idle countdown and, in drag mode, shows the
    /// drag hint.
    /// </summary>
    void SetIsTouchEnable()
    {
        isTouchEnable = true;
        SetCheckTimeNow();
        SetDragInduceEff();
    }

    /// <summary>
    /// Stops the idle countdown and removes the drag hint.
    /// </summary>
    void SetIsTouchDisable()
    {
        isTouchEnable = false;

        SetCheckTimeFloatMax();
        OffDragInduceEff();
    }

    void SetCheckTimeNow()
    {
        checkTime = Time.time;
    }

    void SetCheckTimeFloatMax()
    {
        checkTime = float.MaxValue;
    }

    void SetDragInduceEff()
    {
        // Only in drag mode, and never a second clone while one exists.
        if(isBoxSelectMode == false && dragInduceEffClone == null)
        {
            dragInduceEffClone = Instantiate(dragInduceEff, dragInduceEff.transform.position,
                                                                                 dragInduceEff.transform.rotation);

            dragInduceEffClone.SetActive(true);
        }
    }

    void OffDragInduceEff()
    {
        // The field is not cleared; the null check in SetDragInduceEff relies on Unity's ==
        // treating a destroyed object as null.
        if(isBoxSelectMode == false && dragInduceEffClone != null)
        {
            Destroy(dragInduceEffClone);
        }
    }    
}
