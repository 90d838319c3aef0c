/*
 * Drives a train-building game in two modes. In eTouchListner a horizontal drag slides the azzle
 * object along x between -27 and -9. In eQuestion_TouchListner the player drags loose train pieces
 * and must drop the right one on the current slot of the azzle train. A correct drop runs
 * Success_Action, whose tweens call Set_FollowObject, Set_Parent_Invoke and then Set_Parent, which
 * attaches the piece, opens the next slot and stage, and counts CompleteCount down from 4. A
 * repeating Waiting_Dialog timer shows a hint for the current slot while the player is idle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class game_controller_208C1 : MonoBehaviour
{
	/// <summary>
	/// Read once per frame by GameState. It is set to eNothing while tweens and invokes run the
	/// success sequence.
	/// </summary>
	private e208C1GameControllerSTATE gameSTATE;

	private RaycastHit hit;

	private GameObject hitGameObject;

	private object ray;

	/// <summary>
	/// Transform picked by the current press. Non-null means a drag is in progress, and a new press
	/// is accepted only after it is cleared.
	/// </summary>
	private Transform target;

	private Vector3 targetScreenPos;

	private Vector3 targetOffset;

	private bool onMouseDrag;

	/// <summary>
	/// Index of the slot to fill next, counting down from 4 to 0. It reaches -1 after the last
	/// piece is attached.
	/// </summary>
	private int CompleteCount;

	private GameObject nowGet_Object;

	/// <summary>
	/// Pointer position from the previous drag frame in azzle mode, used to turn pointer movement
	/// into a per-frame x step.
	/// </summary>
	private Vector3 oldcurScreenPos;

	/// <summary>
	/// True while the move animation and sound are on, so azzle_Move_ani runs once per movement
	/// instead of every frame.
	/// </summary>
	private bool isAzzle_move_animation;

	/// <summary>
	/// Gates the start of new presses; Enable_Touch and Disable_Touch toggle it.
	/// </summary>
	private bool isTouch;

	public GameObject azzle;

	public int nowStage;

	public GameObject[] dragTrain;

	public GameObject[] azzleTrain;

	public GameObject[] azzleGuide_t;

	public GameObject[] azzle_animation;

	public GameObject azzle_move_sound;

	public GameObject jumpTrainPosition;

	public Camera targetCamera;

	public GameObject dialog_End;

	public GameObject[] question_Dialog;

	public GameObject sound_Good;

	public GameObject sound_Bad;

	public GameObject sound_Link;

	public GameObject sound_Train_Touch;

	public GameObject sound_Game_Clear;

	public GameObject completeEffect;

	public GameObject[] successEffect;

	public GameObject zoomPosition;

	public GameObject cameraBasePosition;

	public Follow_MoveCamera_208C1 cameraObject;

	public GameObject tutorial_Hand_Action;

	public GameObject[] stage;

	public GameObject[] direction_guide_hand;

	/// <summary>
	/// Number of stages done. It picks the guide hand, the azzleGuide_t entry and the stage object
	/// that Set_Parent shows next.
	/// </summary>
	public int complete_stage;

	public game_controller_208C1()
	{
		this.gameSTATE = e208C1GameControllerSTATE.eSetup;
		this.CompleteCount = 4;
		this.isTouch = true;
	}

	public virtual void Start()
	{
		this.nowGet_Object = null;
	}

	public virtual void Update()
	{
		this.GameState();
	}

	/// <summary>
	/// eSetup drops straight to eNothing, so play waits for an outside call such as Set_eGuideHand.
	/// eGuideHand starts the guide coroutine once and moves to eTouchListner. The two listener
	/// states poll input every frame, and eEnd shows the end screen after 1 s and goes idle.
	/// </summary>
	public virtual void GameState()
	{
		e208C1GameControllerSTATE e208C1GameControllerSTATE = this.gameSTATE;
		if (e208C1GameControllerSTATE == e208C1GameControllerSTATE.eNothing)
		{
			return;
		}
		if (e208C1GameControllerSTATE == e208C1GameControllerSTATE.eSetup)
		{
			this.gameSTATE = e208C1GameControllerSTATE.eNothing;
		}
		else
		{
			if (e208C1GameControllerSTATE == e208C1GameControllerSTATE.eGuideHand)
			{
				base.StartCoroutine_Auto(this.Direction_Guide());
				this.Set_eTouchListner();
				return;
			}
			if (e208C1GameControllerSTATE == e208C1GameControllerSTATE.eTouchListner)
			{
				this.azzle_TouchListener();
				return;
			}
			if (e208C1GameControllerSTATE == e208C1GameControllerSTATE.eQuestion_TouchListner)
			{
				this.train_TouchListener();
				return;
			}
			if (e208C1GameControllerSTATE == e208C1GameControllerSTATE.eEnd)
			{
				Debug.Log("case e208C1GameControllerSTATE.eEnd");
				base.Invoke("End", 1f);
				this.gameSTATE = e208C1GameControllerSTATE.eNothing;
				return;
			}
		}
	}

	/// <summary>
	/// A press on anything not named collider, and not while paused, starts a drag. The hit object
	/// is only a handle, because the drag always moves azzle. Each frame the pointer's x change is
	/// scaled by 0.013, so 10 px gives 0.13 units; a forward step is capped at 0.3, a backward step
	/// is not. Azzle is clamped to x between -27 and -9, and the move animation stops at either
	/// bound or on release.
	/// </summary>
	public virtual void azzle_TouchListener()
	{
		this.ray = this.targetCamera.ScreenPointToRay(Input.mousePosition);
		if (null == this.target && Input.GetMouseButtonDown(0) && this.isTouch)
		{
			// Any press also stops the idle hint timer.
			this.Waiting_Stop();
			this.onMouseDrag = true;
			if (Physics.Raycast((Ray)this.ray, out this.hit, 50f))
			{
				if (Time.timeScale == 0 || this.hit.transform.name == "collider")
				{
					return;
				}
				this.target = this.hit.transform;
				this.targetScreenPos = this.targetCamera.WorldToScreenPoint(this.target.position);
				this.oldcurScreenPos.x = Input.mousePosition.x;
			}
		}
		else if (this.target && Input.GetMouseButtonUp(0))
		{
			this.onMouseDrag = false;
			this.target = null;
			this.azzle_Stop_ani();
		}
		if (this.target && this.onMouseDrag)
		{
			float x = Input.mousePosition.x;
			Vector3 vector = Input.mousePosition;
			Vector3 vector2 = new Vector3(x, vector.y, this.targetScreenPos.z);
			float num = (vector2.x - this.oldcurScreenPos.x) * 0.013f;
			if (num > 0.3f)
			{
				num = 0.3f;
			}
			if (num != 0 && !this.isAzzle_move_animation)
			{
				this.azzle_Move_ani();
			}
			float x2 = this.azzle.gameObject.transform.position.x + num;
			Vector3 position = this.azzle.gameObject.transform.position;
			position.x = x2;
			this.azzle.gameObject.transform.position = position;
			this.oldcurScreenPos = vector2;
			if (this.azzle.gameObject.transform.position.x <= -27f)
			{
				Vector3 position3 = this.azzle.gameObject.transform.position;
				position3.x = -27f;
				this.azzle.gameObject.transform.position = position3;
				this.azzle_Stop_ani();
			}
			if (this.azzle.gameObject.transform.position.x >= -9f)
			{
				Vector3 position5 = this.azzle.gameObject.transform.position;
				position5.x = -9f;
				this.azzle.gameObject.transform.position = position5;
				this.azzle_Stop_ani();
			}
		}
	}

	/// <summary>
	/// At complete_stage 1 or below it waits 6 s first, then shows hand complete_stage - 1. For
	/// example, stage 2 shows hand 1 at once.
	/// </summary>
	public virtual IEnumerator Direction_Guide()
	{
		if (this.complete_stage <= 1)
		{
			yield return new WaitForSeconds(6f);
		}
		this.direction_guide_hand[this.complete_stage - 1].SetActive(true);
		yield break;
	}

	public virtual void azzle_Stop_ani()
	{
		this.isAzzle_move_animation = false;
		this.azzle_animation[0].SetActive(true);
		this.azzle_move_sound.SetActive(false);
	}

	public virtual void azzle_Move_ani()
	{
		this.isAzzle_move_animation = true;
		this.azzle_animation[1].SetActive(true);
		this.azzle_move_sound.SetActive(true);
	}

	/// <summary>
	/// A press picks a piece under the pointer but skips collider and npc_azzle, the name given to
	/// attached pieces, so those can't be picked again. targetOffset keeps the grab point under the
	/// pointer instead of snapping the piece's center to it. While dragging, the piece follows the
	/// pointer at its original screen depth and is held at y 0.02 or above. The current slot
	/// twinkles only while the right piece is within reach.
	/// </summary>
	public virtual void train_TouchListener()
	{
		this.ray = this.targetCamera.ScreenPointToRay(Input.mousePosition);
		if (null == this.target && Input.GetMouseButtonDown(0) && this.isTouch)
		{
			this.Waiting_Stop();
			this.onMouseDrag = true;
			if (Physics.Raycast((Ray)this.ray, out this.hit, 50f))
			{
				if (Time.timeScale == 0 || this.hit.transform.name == "collider" || this.hit.transform.name == "npc_azzle")
				{
					return;
				}
				this.sound_Train_Touch.SetActive(true);
				this.target = this.hit.transform;
				this.targetScreenPos = this.targetCamera.WorldToScreenPoint(this.target.position);
				this.targetOffset = this.target.transform.position - this.targetCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.targetScreenPos.z));
			}
		}
		else if (this.target && Input.GetMouseButtonUp(0))
		{
			this.onMouseDrag = false;
			int num = 0;
			if (this.target.gameObject.name == "azzle_train")
			{
				num = this.target.gameObject.GetComponent<item_config_208C1>().Get_index();
			}
			// A drop succeeds only when the piece's index equals CompleteCount and the piece is
			// within 1.2 of that slot; a piece not named azzle_train counts as index 0. A wrong
			// drop restarts the hint timer and sends an azzle_train piece back to its saved
			// position.
			if (this.CompleteCount == num && this.On_Distant(this.target.gameObject.transform.position))
			{
				this.sound_Good.SetActive(true);
				this.Success_Action(num);
				this.azzleTrain[this.CompleteCount].SendMessage("TwinkleStop");
			}
			else
			{
				this.Waiting_Restart();
				this.sound_Bad.SetActive(true);
				if (this.target.gameObject.name == "azzle_train")
				{
					this.target.SendMessage("Goto_Back");
				}
			}
			this.target = null;
		}
		if (this.target && this.onMouseDrag)
		{
			float x = Input.mousePosition.x;
			Vector3 vector = Input.mousePosition;
			Vector3 vector2 = new Vector3(x, vector.y, this.targetScreenPos.z);
			Vector3 position = this.targetCamera.ScreenToWorldPoint(vector2) + this.targetOffset;
			this.target.position = position;
			int num2 = 0;
			if (this.target.gameObject.name == "azzle_train")
			{
				num2 = this.target.gameObject.GetComponent<item_config_208C1>().Get_index();
			}
			if (this.CompleteCount == num2 && this.On_Distant(this.target.gameObject.transform.position))
			{
				this.azzleTrain[this.CompleteCount].SendMessage("TwinkleStart");
			}
			else
			{
				this.azzleTrain[this.CompleteCount].SendMessage("TwinkleStop");
			}
			if (this.target.position.y <= 0.02f)
			{
				Vector3 position2 = this.target.position;
				position2.y = 0.02f;
				this.target.position = position2;
			}
		}
	}

	public virtual void Set_eNothing()
	{
		this.gameSTATE = e208C1GameControllerSTATE.eNothing;
	}

	public virtual void Set_eGuideHand()
	{
		this.gameSTATE = e208C1GameControllerSTATE.eGuideHand;
	}

	public virtual void Set_eTouchListner()
	{
		Debug.Log("Set_eTouchListner()");
		this.gameSTATE = e208C1GameControllerSTATE.eTouchListner;
	}

	public virtual void Set_eQuestion_TouchListner()
	{
		Debug.Log("Set_eQuestion_TouchListner()");
		this.gameSTATE = e208C1GameControllerSTATE.eQuestion_TouchListner;
		this.onMouseDrag = false;
		this.target = null;
	}

	public virtual void Set_eEnd()
	{
		this.gameSTATE = e208C1GameControllerSTATE.eEnd;
	}

	public virtual void Enable_Touch()
	{
		this.isTouch = true;
	}

	public virtual void Disable_Touch()
	{
		this.isTouch = false;
	}

	/// <summary>
	/// Attaches piece 4 without player input. After 1.5 s it springs to slot 4 over 1 s, then
	/// follows the same Set_Parent_Invoke path as a normal success.
	/// </summary>
	public virtual void Success_TutorialAction()
	{
		this.Set_eNothing();
		this.nowGet_Object = this.dragTrain[4].gameObject;
		this.tutorial_Hand_Action.SetActive(true);
		iTween.MoveTo(this.nowGet_Object, iTween.Hash(new object[]
		{
			"position",
			this.azzleTrain[4].gameObject.transform.position,
			"time",
			1,
			"delay",
			1.5f,
			"easeType",
			iTween.EaseType.spring,
			"oncomplete",
			"Set_Parent_Invoke",
			"oncompletetarget",
			base.gameObject
		}));
	}

	public virtual void Set_FollowObject()
	{
		this.successEffect[this.CompleteCount].SetActive(true);
	}

	/// <summary>
	/// The piece is renamed to npc_azzle so train_TouchListener ignores it, and parented to azzle
	/// so it rides along when azzle is dragged. Camera follow is paused for the 1 s until
	/// Set_Parent.
	/// </summary>
	public virtual void Set_Parent_Invoke()
	{
		this.sound_Link.SetActive(true);
		this.nowGet_Object.name = "npc_azzle";
		this.nowGet_Object.transform.parent = this.azzle.gameObject.transform;
		this.cameraObject.Disable_Follow();
		base.Invoke("Set_Parent", 1f);
	}

	/// <summary>
	/// Runs while CompleteCount still equals the piece just attached. Starting from 4 with
	/// complete_stage 0: the camera moves along x to piece 4, slot 4 is hidden, slot 3 shown and
	/// stage 0 shown, then complete_stage becomes 1 and CompleteCount 3. For the last piece (count
	/// 0), the camera just moves to azzle and the count goes to -1.
	/// </summary>
	public virtual void Set_Parent()
	{
		if (this.CompleteCount > 0)
		{
			this.cameraObject.Set_Target_And_Move_Only_X(this.dragTrain[this.CompleteCount].gameObject);
			this.azzleTrain[this.CompleteCount].SetActive(false);
			this.azzleTrain[this.CompleteCount - 1].SetActive(true);
			this.stage[this.complete_stage].SetActive(true);
			if (this.complete_stage > 0)
			{
				this.stage[this.complete_stage - 1].SetActive(false);
			}
			this.complete_stage++;
		}
		else
		{
			this.cameraObject.Move_Only_X(this.azzle);
		}
		this.CompleteCount--;
	}

	public virtual int Get_CompleteCount()
	{
		return this.CompleteCount;
	}

	/// <summary>
	/// Idles the state machine and flies piece i to zoomPosition in 0.5 s, after which
	/// Set_FollowObject shows its effect. After 1 s the piece springs onto slot i, ending in
	/// Set_Parent_Invoke. Callers pass i equal to CompleteCount, which Set_FollowObject relies on.
	/// </summary>
	public virtual void Success_Action(int i)
	{
		this.Set_eNothing();
		this.nowGet_Object = this.dragTrain[i].gameObject;
		iTween.MoveTo(this.nowGet_Object, iTween.Hash(new object[]
		{
			"position",
			this.zoomPosition.gameObject.transform.position,
			"time",
			0.5f,
			"easeType",
			iTween.EaseType.linear,
			"oncomplete",
			"Set_FollowObject",
			"oncompletetarget",
			base.gameObject
		}));
		iTween.MoveTo(this.nowGet_Object, iTween.Hash(new object[]
		{
			"position",
			this.azzleTrain[i].gameObject.transform.position,
			"time",
			0.5f,
			"delay",
			1,
			"easeType",
			iTween.EaseType.spring,
			"oncomplete",
			"Set_Parent_Invoke",
			"oncompletetarget",
			base.gameObject
		}));
	}

	/// <summary>
	/// True when the point is closer than 1.2 units to the current slot.
	/// </summary>
	public virtual bool On_Distant(Vector3 target)
	{
		float num = default(float);
		num = Vector3.Distance(this.azzleTrain[this.CompleteCount].transform.position, target);
		return num < 1.2f;
	}

	/// <summary>
	/// Switches from driving to the piece question. It hides the current stage's azzle guide, stops
	/// the move animation and sound, enters question mode with a cleared drag, and shows the hint
	/// at once.
	/// </summary>
	public virtual void Stop_and_question()
	{
		this.azzleGuide_t[this.complete_stage - 1].SetActive(false);
		this.azzle_Stop_ani();
		this.Set_eQuestion_TouchListner();
		this.Waiting_Dialog();
	}

	public virtual void Waiting_Start()
	{
		base.Invoke("Waiting_Dialog", 10f);
	}

	public virtual void Waiting_Restart()
	{
		if (this.IsInvoking("Waiting_Dialog"))
		{
			this.CancelInvoke("Waiting_Dialog");
		}
		base.Invoke("Waiting_Dialog", 10f);
	}

	public virtual void Waiting_Stop()
	{
		this.CancelInvoke("Waiting_Dialog");
	}

	/// <summary>
	/// Shows the hint dialog for the current slot while any slot remains, and reschedules itself
	/// every 13 s until Waiting_Stop cancels it. A press in either mode cancels it.
	/// </summary>
	public virtual void Waiting_Dialog()
	{
		if (this.CompleteCount >= 0)
		{
			this.question_Dialog[this.CompleteCount].SetActive(true);
		}
		base.Invoke("Waiting_Dialog", 13f);
	}

	/// <summary>
	/// Reached 1 s after eEnd; shows the end dialog, clear sound and effect, then idles.
	/// </summary>
	public virtual void End()
	{
		this.dialog_End.SetActive(true);
		this.sound_Game_Clear.SetActive(true);
		this.completeEffect.SetActive(true);
		this.Set_eNothing();
	}

	public virtual void ReStart()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	public virtual void Main()
	{
	}
}
