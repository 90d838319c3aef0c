/*
 * Runs a tap-the-pop-up game as a state machine driven from Update. Setup fills a pool of item
 * objects and shows a guide. Once Start_Random is called, each round pops the swiper or the rabbit
 * out of a random slot and waits for one tap. A tap leads to Action_Success or Action_Fail, and
 * every tween that lowers a character calls back ReSet_Item, which schedules the next round.
 * Catching the swiper while it holds an item removes that item from the pool, and the game ends
 * when isEnding finds the pool empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Game_Contreller_208C2 : MonoBehaviour
{
	/// <summary>
	/// Current phase, read once per frame by GameState. eNothing makes Update do nothing until some
	/// callback or invoke sets another phase.
	/// </summary>
	private GameSTATE_208C2 gameSTATE;

	private RaycastHit hit;

	private GameObject hitGameObject;

	private object ray;

	/// <summary>
	/// Number of items caught so far. It is also the index of the next number_counter_dialog to
	/// show, so that array needs one entry per item.
	/// </summary>
	private int CompleteCount;

	public Camera targetCamera;

	/// <summary>
	/// Pool of items not yet caught. Fill_RandomArray fills it from item, Action_Success shrinks
	/// it, and an empty pool means the game is over.
	/// </summary>
	private UnityScript.Lang.Array random_item;

	/// <summary>
	/// Item shown with the swiper in the current round. It is null when the swiper pops up empty or
	/// after None_Item, and TouchListener and ReSet_Item use it to tell a catch from a miss.
	/// </summary>
	private GameObject now_item;

	/// <summary>
	/// Pool index of now_item, kept so Action_Success can remove the right entry; -1 means no item
	/// was drawn.
	/// </summary>
	private int now_item_number;

	public GameObject get_item_folder;

	public GameObject[] slot_effect;

	public GameObject swiper;

	public GameObject rabbit;

	public GameObject[] item;

	public GameObject[] item_UI;

	public GameObject success_sound;

	public GameObject[] swiper_fail_dialog;

	public GameObject[] swiper_fail2_dialog;

	public GameObject dust_sound;

	public GameObject[] zoom_position;

	public GameObject[] slot_position;

	public GameObject start_guide_dialog;

	public GameObject[] number_counter_dialog;

	public GameObject end_dialog;

	public GameObject rabbit_fail_action;

	public Game_Contreller_208C2()
	{
		this.gameSTATE = GameSTATE_208C2.eSetup;
		this.random_item = new UnityScript.Lang.Array();
		this.now_item_number = -1;
	}

	public virtual void Awark()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void swiper_ready_animation()
	{
		this.swiper.gameObject.GetComponent<Animator>().SetFloat("LoopActionType", 16f);
		this.swiper.gameObject.GetComponent<Animator>().SetBool("LoopAction", true);
	}

	public virtual void swiper_tease_animation()
	{
		this.swiper.gameObject.GetComponent<Animator>().SetFloat("ActionType", 23f);
		this.swiper.gameObject.GetComponent<Animator>().SetBool("Action", true);
		this.swiper.gameObject.GetComponent<Animator>().SetBool("LoopAction", false);
	}

	public virtual void swiper_disappoint_animation()
	{
		this.swiper.gameObject.GetComponent<Animator>().SetFloat("ActionType", 22f);
		this.swiper.gameObject.GetComponent<Animator>().SetBool("Action", true);
		this.swiper.gameObject.GetComponent<Animator>().SetBool("LoopAction", false);
	}

	/// <summary>
	/// Clears both action flags before falling back to the ready loop, so a tease or disappoint
	/// action from the last round doesn't carry over.
	/// </summary>
	public virtual void swiper_reset_animation()
	{
		this.swiper.gameObject.GetComponent<Animator>().SetBool("LoopAction", false);
		this.swiper.gameObject.GetComponent<Animator>().SetBool("Action", false);
		this.swiper_ready_animation();
	}

	public virtual void Update()
	{
		this.GameState();
	}

	/// <summary>
	/// Every phase except eTouchListner acts once and then moves on. eSetup fills the pool and goes
	/// to eGuide, eGuide and eEnd show their dialog and go to eNothing, and eGood and eBad just go
	/// to eNothing. eTouchListner polls input every frame until a tap is handled.
	/// </summary>
	public virtual void GameState()
	{
		GameSTATE_208C2 gameSTATE_ = this.gameSTATE;
		if (gameSTATE_ == GameSTATE_208C2.eNothing)
		{
			return;
		}
		if (gameSTATE_ == GameSTATE_208C2.eSetup)
		{
			this.Fill_RandomArray();
			this.Set_eGuide();
		}
		else
		{
			if (gameSTATE_ == GameSTATE_208C2.eGuide)
			{
				this.start_guide_dialog.SetActive(true);
				this.Set_eNothing();
				return;
			}
			if (gameSTATE_ == GameSTATE_208C2.eTouchListner)
			{
				this.TouchListener();
				return;
			}
			if (gameSTATE_ == GameSTATE_208C2.eGood)
			{
				this.Set_eNothing();
				return;
			}
			if (gameSTATE_ == GameSTATE_208C2.eBad)
			{
				this.Set_eNothing();
				return;
			}
			if (gameSTATE_ == GameSTATE_208C2.eEnd)
			{
				this.end_dialog.SetActive(true);
				this.Set_eNothing();
				return;
			}
		}
	}

	/// <summary>
	/// Handles one click per round. A ray from the camera, up to 100 units long, finds the object
	/// under the pointer, and only objects named npc_swiper or npc_rabbit count. Either hit sets
	/// eNothing, so later clicks are ignored until Start_Random's delayed Set_eTouchListner turns
	/// listening back on.
	/// </summary>
	public virtual void TouchListener()
	{
		if (Input.GetMouseButtonDown(0))
		{
			this.ray = this.targetCamera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast((Ray)this.ray, out this.hit, 100f))
			{
				UnityEngine.Object @object = this.hit.transform.gameObject;
				if (@object.name != "none")
				{
					this.hitGameObject = this.hit.transform.gameObject;
					string name = this.hitGameObject.name;
					if (name == "npc_swiper")
					{
						this.Set_eNothing();
						// Tapping the swiper counts only if it carries an item this round; tapping
						// an empty swiper is a fail of kind 1.
						if (this.now_item)
						{
							this.Action_Success();
						}
						else
						{
							this.Action_Fail(1);
						}
						this.gameSTATE = GameSTATE_208C2.eNothing;
						return;
					}
					if (name == "npc_rabbit")
					{
						this.Set_eNothing();
						this.Action_Fail(0);
						this.gameSTATE = GameSTATE_208C2.eNothing;
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Picks a random slot and one of three outcomes. With num 0, the empty swiper or the rabbit
	/// pops up, each with chance 1/4; with num 1, the swiper pops up carrying a random pool item,
	/// with chance 1/2. Integer Range excludes the upper bound, so Range(0, 2) yields only 0 or 1.
	/// </summary>
	public virtual void Random_Process()
	{
		int min = UnityEngine.Random.Range(0, slot_position.Length);
		int num = UnityEngine.Random.Range(0, 2);
		if (num == 0)
		{
			int num2 = UnityEngine.Random.Range(0, 2);
			if (num2 == 0)
			{
				this.swiper.transform.position = this.slot_position[min].transform.position;
				this.slot_effect[min].SetActive(true);
				this.Touch_Me_Please(this.swiper);
			}
			else
			{
				if (num2 == 1)
				{
					this.rabbit.transform.position = this.slot_position[min].transform.position;
					this.slot_effect[min].SetActive(true);
					this.Touch_Me_Please(this.rabbit);
					return;
				}
			}
		}
		else
		{
			if (num == 1)
			{
				this.swiper.transform.position = this.slot_position[min].transform.position;
				this.slot_effect[min].SetActive(true);
				this.swiper_ready_animation();
				// Draws an index into the remaining pool; for example, with 3 items left it is 0,
				// 1 or 2.
				this.now_item_number = UnityEngine.Random.Range(0, this.random_item.length);
				Game_Contreller_208C2 game_Contreller_208C = this;
				object coerce = this.random_item[this.now_item_number];
				// The pool holds untyped values, so a non-GameObject entry is converted through
				// the Boo runtime before the cast.
				if (!(coerce is GameObject))
				{
					coerce = Boo.Lang.Runtime.RuntimeServices.Coerce(coerce, typeof(GameObject));
				}
				game_Contreller_208C.now_item = (GameObject)coerce;
				this.now_item.SetActive(true);
				this.Touch_Me_Please(this.swiper);
				return;
			}
		}
	}

	/// <summary>
	/// Plays the dust sound and schedules a pop-up. After 0.5 s the object rises to y 0.05 over 0.6
	/// s, and after 1.7 s it sinks to y -0.75 over 0.3 s, then ReSet_Item runs. A tap handler calls
	/// iTween.Stop on the character, so the sink and its callback don't fire.
	/// </summary>
	public virtual void Touch_Me_Please(GameObject me)
	{
		this.dust_sound.SetActive(true);
		iTween.MoveTo(me, iTween.Hash(new object[]
		{
			"y",
			0.05f,
			"time",
			0.6f,
			"delay",
			0.5f,
			"easeType",
			iTween.EaseType.linear
		}));
		iTween.MoveTo(me, iTween.Hash(new object[]
		{
			"y",
			-0.75f,
			"time",
			0.3f,
			"delay",
			1.7f,
			"easeType",
			iTween.EaseType.linear,
			"oncomplete",
			"ReSet_Item",
			"oncompletetarget",
			base.gameObject
		}));
	}

	/// <summary>
	/// Ends a round. If now_item is still set, the swiper sank with its item untapped, so the item
	/// is hidden and a kind 2 fail is shown; the item stays in the pool and can come up again.
	/// After a catch, None_Item (about 1.3 s) clears now_item before the sink callback (about 2 s),
	/// so no fail is shown.
	/// </summary>
	public virtual void ReSet_Item()
	{
		this.swiper_reset_animation();
		if (this.now_item)
		{
			this.None_Item();
			this.Action_Fail(2);
		}
		this.now_item_number = -1;
		this.Start_Random();
	}

	public virtual void None_Item()
	{
		this.now_item.SetActive(false);
		this.now_item = null;
	}

	/// <summary>
	/// Unless the pool is empty, waits a random 0.5 to 1.5 s, then pops the next character and
	/// starts listening for taps at the same moment. When the pool is empty, isEnding switches to
	/// eEnd instead.
	/// </summary>
	public virtual void Start_Random()
	{
		if (!this.isEnding())
		{
			float num = UnityEngine.Random.Range(0.5f, 1.5f);
			base.Invoke("Random_Process", num);
			base.Invoke("Set_eTouchListner", num);
		}
	}

	/// <summary>
	/// Cancels a pending Random_Process only; the Set_eTouchListner invoke scheduled with it stays
	/// in place.
	/// </summary>
	public virtual void End_Random()
	{
		if (this.IsInvoking("Random_Process"))
		{
			this.CancelInvoke("Random_Process");
		}
	}

	/// <summary>
	/// Stops the swiper's pop-up tweens, counts the catch and shows its counter dialog. It then
	/// bounces the swiper up, plays disappoint and sinks it, with ReSet_Item as the callback. The
	/// item moves under get_item_folder, leaves the pool and flies to zoom_position 0, then after 1
	/// s to zoom_position 1, where None_Item hides it.
	/// </summary>
	public virtual void Action_Success()
	{
		iTween.Stop(this.swiper);
		this.success_sound.SetActive(true);
		GameObject[] array = this.number_counter_dialog;
		int num;
		// Post-increment: with CompleteCount 0, dialog 0 is shown and the count becomes 1.
		this.CompleteCount = (num = this.CompleteCount) + 1;
		array[num].SetActive(true);
		iTween.MoveTo(this.swiper, iTween.Hash(new object[]
		{
			"y",
			0.05f,
			"time",
			0.2f,
			"easeType",
			iTween.EaseType.linear
		}));
		this.swiper_disappoint_animation();
		iTween.MoveTo(this.swiper, iTween.Hash(new object[]
		{
			"y",
			-0.75f,
			"time",
			0.5f,
			"delay",
			1.5f,
			"easeType",
			iTween.EaseType.linear,
			"oncomplete",
			"ReSet_Item",
			"oncompletetarget",
			base.gameObject
		}));
		this.now_item.transform.parent = this.get_item_folder.gameObject.transform;
		// The removal has to happen here, before ReSet_Item resets now_item_number to -1.
		if (this.now_item_number > -1)
		{
			this.random_item.RemoveAt(this.now_item_number);
		}
		iTween.MoveTo(this.now_item, iTween.Hash(new object[]
		{
			"position",
			this.zoom_position[0].transform.position,
			"time",
			0.5f,
			"easeType",
			iTween.EaseType.linear
		}));
		iTween.MoveTo(this.now_item, iTween.Hash(new object[]
		{
			"position",
			this.zoom_position[1].transform.position,
			"time",
			0.3f,
			"delay",
			1,
			"easeType",
			iTween.EaseType.linear,
			"oncomplete",
			"None_Item",
			"oncompletetarget",
			base.gameObject
		}));
		// Started while now_item is still set; the coroutine reads the item's name before its
		// first wait.
		base.StartCoroutine_Auto(this.Update_UI());
	}

	/// <summary>
	/// Finds the first item_UI entry whose name equals the caught item's name and, after 1 s, sets
	/// its z to 4. If nothing matches, nothing changes.
	/// </summary>
	public virtual IEnumerator Update_UI()
	{
		int ui_len = 0;
		for (GameObject[] ui = this.item_UI; ui_len < ui.Length; ui_len++)
		{
			GameObject j = ui[ui_len];
			if (this.now_item.name == j.name)
			{
				yield return new WaitForSeconds(1f);
				Vector3 v = j.transform.position;
				v.z = 4f;
				j.transform.position = v;
				yield break;
			}
		}
		yield break;
	}

	/// <summary>
	/// Kind 0 is a tapped rabbit, kind 1 a tapped empty swiper, and kind 2 an item swiper that sank
	/// untapped. Kinds 0 and 1 stop the pop-up tweens, bounce the character, show feedback and sink
	/// it with ReSet_Item as the callback. Kind 2 is called from ReSet_Item itself, so it only
	/// stops the swiper and shows one random fail2 dialog.
	/// </summary>
	public virtual void Action_Fail(int i)
	{
		int num = i;
		if (num == 0)
		{
			iTween.Stop(this.rabbit);
			iTween.MoveTo(this.rabbit, iTween.Hash(new object[]
			{
				"y",
				0.05f,
				"time",
				0.2f,
				"easeType",
				iTween.EaseType.linear
			}));
			this.rabbit_fail_action.SetActive(true);
			iTween.MoveTo(this.rabbit, iTween.Hash(new object[]
			{
				"y",
				-0.75f,
				"time",
				0.5f,
				"delay",
				1.5f,
				"easeType",
				iTween.EaseType.linear,
				"oncomplete",
				"ReSet_Item",
				"oncompletetarget",
				base.gameObject
			}));
		}
		else if (num == 1)
		{
			iTween.Stop(this.swiper);
			iTween.MoveTo(this.swiper, iTween.Hash(new object[]
			{
				"y",
				0.05f,
				"time",
				0.2f,
				"easeType",
				iTween.EaseType.linear
			}));
			this.swiper_fail_dialog[UnityEngine.Random.Range(0, swiper_fail_dialog.Length)].SetActive(true);
			this.swiper_tease_animation();
			iTween.MoveTo(this.swiper, iTween.Hash(new object[]
			{
				"y",
				-0.75f,
				"time",
				0.5f,
				"delay",
				1.5f,
				"easeType",
				iTween.EaseType.linear,
				"oncomplete",
				"ReSet_Item",
				"oncompletetarget",
				base.gameObject
			}));
		}
		else if (num == 2)
		{
			iTween.Stop(this.swiper);
			this.swiper_fail2_dialog[UnityEngine.Random.Range(0, swiper_fail2_dialog.Length)].SetActive(true);
		}
	}

	/// <summary>
	/// Pushes every entry of item into the pool. It runs once from eSetup, and a second call would
	/// add duplicates.
	/// </summary>
	public virtual void Fill_RandomArray()
	{
		int i = 0;
		for (i = 0; i < item.Length; i++)
		{
			this.random_item.Push(this.item[i].gameObject);
		}
	}

	/// <summary>
	/// Has a side effect: an empty pool also switches the state to eEnd, so the next Update shows
	/// end_dialog.
	/// </summary>
	public virtual bool isEnding()
	{
		bool result;
		if (this.random_item.length <= 0)
		{
			this.Set_eEnd();
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public virtual void Set_eNothing()
	{
		this.gameSTATE = GameSTATE_208C2.eNothing;
	}

	public virtual void Set_eGuide()
	{
		this.gameSTATE = GameSTATE_208C2.eGuide;
	}

	public virtual void Set_eTouchListner()
	{
		this.gameSTATE = GameSTATE_208C2.eTouchListner;
	}

	public virtual void Set_eEnd()
	{
		this.gameSTATE = GameSTATE_208C2.eEnd;
	}

	public virtual void Waiting_Start()
	{
		base.Invoke("Waiting_Dialog", 10f);
	}

	/// <summary>
	/// Cancels any pending Waiting_Dialog first, so only one timer runs.
	/// </summary>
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
	/// Only reschedules itself every 13 s, so once started it keeps running until Waiting_Stop
	/// cancels it.
	/// </summary>
	public virtual void Waiting_Dialog()
	{
		base.Invoke("Waiting_Dialog", 13f);
	}

	public virtual void End()
	{
	}

	/// <summary>
	/// Restarts by reloading the current scene, which rebuilds this component with its constructor
	/// defaults.
	/// </summary>
	public virtual void ReStart()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	public virtual void Main()
	{
	}
}
