/*
 * Drives a stair-climbing game in which a character and a lamp hop up a ring of step points. A
 * step number holds height in its tens and a position from 1 to 8 in its units. Start builds a
 * random path upward from 22, one step per ten, each shifted one position left or right with
 * wraparound. A click on LeftButton or RightButton chooses the neighbour one level up in that
 * direction; if a created step has that ID both figures jump to it, otherwise the camera shakes. A
 * jump ends in JumpSuccess, which moves the camera, and the camera's arrival re-enables input or,
 * from 180 up, starts the final hop onto the carpet that ends in End.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class GameController_227C1 : MonoBehaviour
{
	public GameObject dora;
	public GameObject core;
	public GameObject lamp;
	public GameObject lampCore;
	public GameObject step;
	public Camera targetCamera;
	public GameObject[] stepPoints;
	/// <summary>
	/// stepNumberCollection receives every generated number; instanceStepCollection holds the
	/// created step objects that Jump_Stair searches by ID.
	/// </summary>
	public UnityScript.Lang.Array stepNumberCollection = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array instanceStepCollection = new UnityScript.Lang.Array();
	/// <summary>
	/// Both counters start at 22, tens 20 and position 2; tutorialMode starts on, so the camera
	/// follows jumps only once tutJumpStep2 clears it.
	/// </summary>
	public GameController_227C1() {
		STARTSTEPNUMBER = 22;
		nowStepNumber = 22;
		lobHeight = 0.5f;
		lobTime = 0.8f;
		LAMPPOS = 1;
		tutorialMode = true;
	}
	public GameObject jump_Start_Ani;
	public GameObject jump_End_Ani;
	public GameObject cameraParent;
	public Camera cameraCore;
	public GameObject carpet;
	/// <summary>
	/// Index 0 is the character's final landing point and index 1 the lamp's.
	/// </summary>
	public Transform[] carpetFrontPosition;
	public GameObject[] dialogSuccess;
	public GameObject[] dialogFail;
	public GameObject dialogComplete;
	public GameObject tutSoundJump;
	public Transform[] tutDoraJumpPos;
	public Transform[] tutLampJumpPos;
	public WaitingMessage waitMessage;
	public GameObject touchSound;
	RaycastHit hit;
	GameObject hitGameObject;
	object ray;
	int STARTSTEPNUMBER;
	int nowStepNumber;
	int tenNumber;
	int oneNumber;
	float lobHeight;
	float lobTime;
	Transform nowTransform;
	Transform nowTransformDora;
	Transform nowTransformLamp;
	bool isInput;
	int DORAPOS;
	int LAMPPOS;
	bool tutorialMode;
	bool jumpToTheLeft;

	public virtual void Start()
	{
		CreateStep();
	}

	public virtual void Update()
	{
		// Clicks are read only while isInput is set, which InputEnable does and InputDisable
		// clears; a jump clears it until the camera move finishes, and a miss until the shake
		// ends.
		if (isInput)
		{
			TouchListener();
		}
	}

	public virtual void  TouchListener()
	{
		if (Input.GetMouseButtonDown(0))
		{
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			// The ray reaches 100 units; only hits on objects named LeftButton or RightButton
			// count, and each also restarts the waiting message, plays the touch sound and flashes
			// the button.
			if (Physics.Raycast((Ray)ray, out hit, 100))
			{
				hitGameObject = hit.transform.gameObject;
				switch (hitGameObject.name)
				{
					case "LeftButton":
						Jump_Stair("LeftButton");
						waitMessage.WaitingRestart();
						touchSound.SetActive(true);
						hitGameObject.GetComponent<UiButton_227C1>().OpaqueButton();
						break;
					case "RightButton":
						Jump_Stair("RightButton");
						waitMessage.WaitingRestart();
						touchSound.SetActive(true);
						hitGameObject.GetComponent<UiButton_227C1>().OpaqueButton();
						break;
					default:
						break;
				}
			}
		}
	}

	public virtual void  CreateStep()
	{
		bool createFlag = true;
		GameObject instanceStep;
		while (createFlag)
		{
			// Runs until the number reaches 180 or more, so the path covers tens 30 through 180,
			// sixteen steps in all.
			if (STARTSTEPNUMBER < 180)
			{
				// Trace: 22 becomes 32, splits into tens 30 and position 2, and then becomes 31 on
				// a left move or 33 on a right move; position 1 going left wraps to 8 and 8 going
				// right wraps to 1.
				STARTSTEPNUMBER += 10;
				SplitNumber(STARTSTEPNUMBER);
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					oneNumber--;
					if (oneNumber < 1)oneNumber = 8;
				}
				else
				{
					oneNumber++;
					if (oneNumber > 8)oneNumber = 1;
				}
				STARTSTEPNUMBER = tenNumber + oneNumber;
				stepNumberCollection.Push(STARTSTEPNUMBER);
				// A step is created only at a stepPoint whose name parses to this number; with no
				// match the number is still recorded but no step object exists for it.
				foreach (GameObject ui in stepPoints)
				{
					if (UnityScript.Lang.UnityBuiltins.parseInt(ui.name) == STARTSTEPNUMBER)
					{
						instanceStep = Instantiate(step, ui.transform.position, ui.transform.rotation);
						instanceStep.GetComponent<Step_227C1>().SetID(STARTSTEPNUMBER);
						instanceStepCollection.Push(instanceStep);
						// The carpet turns toward each new step in turn, so it ends facing the
						// highest one.
						carpet.transform.LookAt(instanceStep.transform.position);
						break;
					}
				}
			}
			else
			{
				createFlag = false;
			}
		}
	}

	/// <summary>
	/// Splits by repeated subtraction: 175 gives tenNumber 170 and oneNumber 5, and numbers 0 to 9
	/// give tenNumber 0.
	/// </summary>
	public virtual void  SplitNumber(int targetNumber)
	{
		int targetNum = targetNumber;
		tenNumber = 0;
		oneNumber = 0;
		while (targetNum > 9)
		{
			targetNum -= 10;
			tenNumber += 10;
		}
		oneNumber = targetNum;
	}

	public virtual void  Jump_Stair(string s)
	{
		// The target is always one level up: from 32 the candidate is 42 before the sideways
		// shift, so left gives 41 and right 43, the same rule CreateStep used to choose each next
		// step.
		int temp = nowStepNumber + 10;
		int dialogSuccessIndex = 0;
		bool isSuccess = false;
		switch (s)
		{
			case "LeftButton":
				dialogSuccessIndex = 0;
				jumpToTheLeft = true;
				SplitNumber(temp);
				oneNumber--;
				if (oneNumber < 1)oneNumber = 8;
				break;
			case "RightButton":
				dialogSuccessIndex = 1;
				jumpToTheLeft = false;
				SplitNumber(temp);
				oneNumber++;
				if (oneNumber > 8)oneNumber = 1;
				break;
		}
		temp = tenNumber + oneNumber;
		GameObject go;
		// Success needs a created step with that ID; it disables input, and success dialog 0 goes
		// with left and 1 with right.
		foreach (object stepItem in instanceStepCollection)
		{
			go = (GameObject)stepItem;
			if (go.GetComponent<Step_227C1>().GetID() == temp)
			{
				nowTransform = go.gameObject.transform;
				nowTransformDora = go.GetComponent<Step_227C1>().GetDoraJumpPos();
				nowTransformLamp = go.GetComponent<Step_227C1>().GetLampJumpPos();
				Dora_Jump(nowTransformDora.position);
				Lamp_Jump(nowTransformLamp.position);
				nowStepNumber = temp;
				dialogSuccess[dialogSuccessIndex].SetActive(true);
				isSuccess = true;
				InputDisable();
				break;
			}
		}
		// The chosen side has no step, so the camera shakes and input stays off until EndShake.
		if (!isSuccess)
		{
			ShakeCamera();
			waitMessage.WaitingRestart();
		}
	}

	public virtual void  Dora_Jump(Vector3 targetPos)
	{
		// Aims 0.14 above the step point; Lamp_Jump adds 0.1 instead.
		targetPos.y += 0.14f;
		dora.transform.LookAt(targetPos);
		// Zeroing the x angle keeps the character upright while it faces the target.
		Quaternion doraRotation = dora.transform.localRotation;
		Vector3 doraAngles = doraRotation.eulerAngles;
		doraAngles.x = 0;
		doraRotation.eulerAngles = doraAngles;
		dora.transform.localRotation = doraRotation;
		jump_Start_Ani.SetActive(true);
		// core rises lobHeight in half of lobTime and falls back in the other half while dora
		// travels linearly, giving an arc; with defaults that is 0.5 up in 0.4 s and down in the
		// next 0.4 s.
		iTween.MoveBy(core, iTween.Hash("y", lobHeight, "time", lobTime / 2, "easeType", iTween.EaseType.easeOutQuad));
		iTween.MoveBy(core, iTween.Hash("y", -lobHeight, "time", lobTime / 2, "delay", lobTime / 2, "easeType", iTween.EaseType.easeInCubic));
		// Only this tween calls back, so JumpSuccess runs once per jump, after lobTime.
		iTween.MoveTo(dora, iTween.Hash("position", targetPos, "time", lobTime, "easeType", iTween.EaseType.linear, "oncomplete", "JumpSuccess", "oncompletetarget", gameObject));
	}

	public virtual void  Lamp_Jump(Vector3 targetPos)
	{
		targetPos.y += 0.1f;
		// Same arc as Dora_Jump but 1.2 times as high, 0.6 by default, and with no completion
		// callback.
		iTween.MoveBy(lampCore, iTween.Hash("y", lobHeight * 1.2f, "time", lobTime / 2, "easeType", iTween.EaseType.easeOutQuad));
		iTween.MoveBy(lampCore, iTween.Hash("y", -(lobHeight * 1.2f), "time", lobTime / 2, "delay", lobTime / 2, "easeType", iTween.EaseType.easeInCubic));
		iTween.MoveTo(lamp, iTween.Hash("position", targetPos, "time", lobTime, "easeType", iTween.EaseType.linear));
	}

	public virtual void  JumpSuccess()
	{
		jump_End_Ani.SetActive(true);
		// The point looked at is the unit direction from cameraParent to the lamp times 10, used
		// as a world position, and then the tilt is removed.
		Vector3 targetPos = (lamp.transform.position - cameraParent.transform.position).normalized;
		targetPos *= 10;
		lamp.transform.LookAt(targetPos);
		Quaternion lampRotation = lamp.transform.localRotation;
		Vector3 lampAngles = lampRotation.eulerAngles;
		lampAngles.x = 0;
		lampRotation.eulerAngles = lampAngles;
		lamp.transform.localRotation = lampRotation;
		// During the tutorial the camera stays put and input is not re-enabled here.
		if (!tutorialMode)
		{
			MoveCamera();
		}
	}

	public virtual void  MoveCamera()
	{
		// Both tweens take 0.3 s: the camera rig turns to the step's yaw and rises to 0.5 above
		// it, and the rise's completion calls MoveCameraSuccess.
		iTween.RotateTo(cameraParent.gameObject, iTween.Hash("y", nowTransform.eulerAngles.y, "time", 0.3f, "easeType", iTween.EaseType.linear));
		iTween.MoveTo(cameraParent.gameObject, iTween.Hash("y", nowTransform.position.y + 0.5f, "time", 0.3f, "easeType", iTween.EaseType.linear, "oncomplete", "MoveCameraSuccess", "oncompletetarget", gameObject));
	}

	public virtual void  MoveCameraSuccess()
	{
		InputEnable();
		// On a step numbered 180 or more, the top row, input is enabled and then at once disabled
		// again by EndJump for the final hop.
		if (nowStepNumber >= 180)EndJump();
	}

	public virtual void  InputEnable()
	{
		isInput = true;
	}

	public virtual void  InputDisable()
	{
		isInput = false;
	}

	public virtual void  EndJump()
	{
		InputDisable();
		// Each figure aims at its carpet point at its own height, so the turn stays level; both
		// then hop with the same arc, and only the character's tween calls End.
		Vector3 targetFront = carpetFrontPosition[0].position;
		targetFront.y = dora.transform.position.y;
		dora.transform.LookAt(targetFront);
		Quaternion doraRotation = dora.transform.localRotation;
		Vector3 doraAngles = doraRotation.eulerAngles;
		doraAngles.x = 0;
		doraRotation.eulerAngles = doraAngles;
		dora.transform.localRotation = doraRotation;
		jump_Start_Ani.SetActive(true);
		iTween.MoveBy(core, iTween.Hash("y", lobHeight, "time", lobTime / 2, "easeType", iTween.EaseType.easeOutQuad));
		iTween.MoveBy(core, iTween.Hash("y", -lobHeight, "time", lobTime / 2, "delay", lobTime / 2, "easeType", iTween.EaseType.easeInCubic));
		iTween.MoveTo(dora, iTween.Hash("position", carpetFrontPosition[0].position, "time", lobTime, "easeType", iTween.EaseType.linear, "oncomplete", "End", "oncompletetarget", gameObject));
		targetFront = carpetFrontPosition[1].position;
		targetFront.y = lamp.transform.position.y;
		lamp.transform.LookAt(targetFront);
		Quaternion lampRotation = lamp.transform.localRotation;
		Vector3 lampAngles = lampRotation.eulerAngles;
		lampAngles.x = 0;
		lampRotation.eulerAngles = lampAngles;
		lamp.transform.localRotation = lampRotation;
		// Unlike Lamp_Jump, the lamp's final hop uses plain lobHeight.
		iTween.MoveBy(lampCore, iTween.Hash("y", lobHeight, "time", lobTime / 2, "easeType", iTween.EaseType.easeOutQuad));
		iTween.MoveBy(lampCore, iTween.Hash("y", -lobHeight, "time", lobTime / 2, "delay", lobTime / 2, "easeType", iTween.EaseType.easeInCubic));
		iTween.MoveTo(lamp, iTween.Hash("position", carpetFrontPosition[1].position, "time", lobTime, "easeType", iTween.EaseType.linear));
	}

	public virtual void  ShakeCamera()
	{
		InputDisable();
		dialogFail[UnityEngine.Random.Range(0, dialogFail.Length)].SetActive(true);
		// The 0.3 s shake's completion calls EndShake, which restores input.
		iTween.ShakeRotation(cameraCore.gameObject, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0.5f), "easeType", iTween.EaseType.linear, "delay", 0f, "time", 0.3f, "oncomplete", "EndShake", "oncompletetarget", gameObject));
	}

	public virtual void  EndShake()
	{
		InputEnable();
	}

	public virtual void  End()
	{
		// Both figures turn to face cameraCore with the tilt removed before the completion dialog
		// appears.
		jump_End_Ani.SetActive(true);
		dora.transform.LookAt(cameraCore.gameObject.transform.position);
		Quaternion doraRotation = dora.transform.localRotation;
		Vector3 doraAngles = doraRotation.eulerAngles;
		doraAngles.x = 0;
		doraRotation.eulerAngles = doraAngles;
		dora.transform.localRotation = doraRotation;
		lamp.transform.LookAt(cameraCore.gameObject.transform.position);
		Quaternion lampRotation = lamp.transform.localRotation;
		Vector3 lampAngles = lampRotation.eulerAngles;
		lampAngles.x = 0;
		lampRotation.eulerAngles = lampAngles;
		lamp.transform.localRotation = lampRotation;
		dialogComplete.SetActive(true);
	}

	public virtual void  tutJumpStep1()
	{
		// Tutorial hop to fixed points; tutorialMode is still set, so JumpSuccess does not move
		// the camera afterwards.
		Dora_Jump(tutDoraJumpPos[0].position);
		Lamp_Jump(tutLampJumpPos[0].position);
		tutSoundJump.SetActive(true);
	}

	public virtual void  tutJumpStep2()
	{
		// Clearing tutorialMode lets this hop's JumpSuccess move the camera toward stepPoints[9];
		// nowStepNumber stays 22, so the first real jump goes to a step in the 30s.
		tutorialMode = false;
		nowTransform = stepPoints[9].gameObject.transform;
		Dora_Jump(tutDoraJumpPos[1].position);
		Lamp_Jump(tutLampJumpPos[1].position);
		tutSoundJump.SetActive(true);
	}

	public virtual void  Main()
	{
	}
}
