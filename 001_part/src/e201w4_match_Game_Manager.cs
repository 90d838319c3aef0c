/*
 * Runs the treasure-box stage as a state machine that Update advances once per frame. Setup loads
 * five camera rotations and shuffles the four boxes onto four slots, and dialogs then wait in the
 * stand-by state until outside code changes the state. In the touch state, clicking an unopened
 * box marks it opened and flies the camera to that box's slot. It then hands over to the match
 * sub-game when the camera arrives. Returning to base fires Arrived_Base, which shows the chosen
 * box's success effect. Set_eReStart then picks the re-intro dialog or the ending, depending on
 * how many boxes remain.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class e201w4_match_Game_Manager : MonoBehaviour
{
	
	/// <summary>
	/// Stand-by does nothing, so another object must call Set_eTouchListner, Set_eReStart or the
	/// camera callbacks to move the game on.
	/// </summary>
	private e201w4_match_GameSTATE gameSTATE;
	
	private RaycastHit hit;
	
	private GameObject hitGameObject;
	
	/// <summary>
	/// Kept as object and cast back to Ray before the raycast.
	/// </summary>
	private object ray;
	
	private bool onTouch;
	
	/// <summary>
	/// Boxes still to be opened. It starts at 4 and drops by one per opened box.
	/// </summary>
	private int CompleteCount;
	/// <summary>
	/// Indices 0–3 are the rotations for the four box slots, and index 4 is the base camera
	/// rotation.
	/// </summary>
	private UnityScript.Lang.Array arrTreasure_CameraRotation;
	private string choice_Alphabet;
	public Camera targetCamera;
	public Camera matchGame_Camera;
	public GameObject matchGame_Controller;
	public GameObject[] treasure_Box;
	public GameObject[] treasure_Box_Opened_Case;
	public GameObject[] touch_Wait_Effect;
	public GameObject Intro_Dialog;
	public GameObject ReIntro_Dialog;
	public GameObject good_Dialog;
	public GameObject ending_Dialog;
	public GameObject[] camera_Positions;
	public GameObject[] treasure_Positions;
	public GameObject[] success_Treasure_Effect;

	/// <summary>
	/// The field set here is what makes the first Update run setup.
	/// </summary>
	public e201w4_match_Game_Manager()
	{
		this.gameSTATE = e201w4_match_GameSTATE.eSetup;
		this.CompleteCount = 4;
		this.arrTreasure_CameraRotation = new UnityScript.Lang.Array();
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		this.GameState();
	}

	/// <summary>
	/// eTouchListner is the only state that stays in place and polls input every frame. Each other
	/// non-stand-by state runs its action once and then drops to stand-by.
	/// </summary>
	public virtual void GameState()
	{
		e201w4_match_GameSTATE state = this.gameSTATE;
		if (state == e201w4_match_GameSTATE.eStandBy)
		{
			return;
		}
		if (state == e201w4_match_GameSTATE.eSetup)
		{
			// Forces a garbage collection and frees unused assets before the stage begins.
			GC.Collect();
			Resources.UnloadUnusedAssets();
			// Pushed in slot order so a box's camera number indexes both this list and
			// camera_Positions.
			this.arrTreasure_CameraRotation.Push(new Vector3(12.12874f, 235.7081f, 3.186371f));
			this.arrTreasure_CameraRotation.Push(new Vector3(17.72321f, 247.1952f, 4.618958f));
			this.arrTreasure_CameraRotation.Push(new Vector3(17.1373f, 262.02f, 4.590363f));
			this.arrTreasure_CameraRotation.Push(new Vector3(12.01811f, 246.7249f, 1.742294f));
			this.arrTreasure_CameraRotation.Push(new Vector3(19.07901f, 245.4202f, 4.370499f));
			this.Random_TreasureBox_Position();
			this.gameSTATE = e201w4_match_GameSTATE.eStart;
			return;
		}
		if (state == e201w4_match_GameSTATE.eStart)
		{
			this.Intro_Dialog.SetActive(true);
			this.gameSTATE = e201w4_match_GameSTATE.eStandBy;
			return;
		}
		if (state == e201w4_match_GameSTATE.eReStart)
		{
			this.ReIntro_Dialog.SetActive(true);
			this.gameSTATE = e201w4_match_GameSTATE.eStandBy;
			return;
		}
		if (state == e201w4_match_GameSTATE.eOpen_Treasure)
		{
			this.Success_Open_Treasure();
			this.gameSTATE = e201w4_match_GameSTATE.eStandBy;
			return;
		}
		if (state == e201w4_match_GameSTATE.eTouchListner)
		{
			this.TouchListener();
			return;
		}
		if (state == e201w4_match_GameSTATE.eEnd)
		{
			this.ending_Dialog.SetActive(true);
			this.gameSTATE = e201w4_match_GameSTATE.eStandBy;
		}
	}

	/// <summary>
	/// After 4 boxes are opened, CompleteCount is 0 and this shows the ending instead of the
	/// re-intro.
	/// </summary>
	public virtual void Set_eReStart()
	{
		if (this.CompleteCount > 0)
		{
			this.gameSTATE = e201w4_match_GameSTATE.eReStart;
		}
		else
		{
			this.gameSTATE = e201w4_match_GameSTATE.eEnd;
		}
	}

	/// <summary>
	/// Returns a random ordering of 0 to size-1, using a Fisher–Yates swap with a random
	/// earlier-or-same index.
	/// </summary>
	public virtual int[] Shuffle(int size)
	{
		int[] array = new int[size];
		int i = 0;
		for (; i < size; i++)
		{
			array[i] = i;
		}
		i = 0;
		for (; i < array.Length; i++)
		{
			// The integer Range excludes its maximum, so num lies in 0..i. Example with size 4:
			// [0,1,2,3] could become [2,0,3,1].
			int num = UnityEngine.Random.Range(0, i + 1);
			int num2 = array[num];
			array[num] = array[i];
			array[i] = num2;
		}
		return array;
	}

	/// <summary>
	/// Gives each box a distinct slot number and copies that slot's position and local rotation
	/// onto the box. It reads one shuffled value per box, so it relies on there being at most four
	/// boxes.
	/// </summary>
	public virtual void Random_TreasureBox_Position()
	{
		int num = 0;
		int[] array = new int[4];
		array = this.Shuffle(4);
		GameObject[] array2 = this.treasure_Box;
		int i = 0;
		int length = array2.Length;
		while (i < length)
		{
			GameObject gameObject = array2[i];
			// The same slot number is later used to pick the camera position, the camera rotation
			// and the wait effect for this box.
			int num2 = array[num++];
			gameObject.gameObject.SendMessage("Set_myCamera_Number", num2);
			gameObject.gameObject.transform.position = this.treasure_Positions[num2].gameObject.transform.position;
			gameObject.gameObject.transform.localRotation = this.treasure_Positions[num2].gameObject.transform.localRotation;
			i++;
		}
	}

	public virtual void Set_eTouchListner()
	{
		this.gameSTATE = e201w4_match_GameSTATE.eTouchListner;
	}

	/// <summary>
	/// Acts only on a left-button press while touch is enabled and not paused. The raycast from
	/// targetCamera is limited to 100 units. Boxes are recognised by object name, and box A–D is
	/// assumed to sit at treasure_Box index 0–3.
	/// </summary>
	public virtual void TouchListener()
	{
		if (Input.GetMouseButtonDown(0) && this.Get_Touch())
		{
			this.ray = this.targetCamera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast((Ray)this.ray, out this.hit, 100))
			{
				if (Time.timeScale == 0)
				{
					return;
				}
				this.hitGameObject = this.hit.transform.gameObject;
				int num = 0;
				string text = this.hitGameObject.name;
				if (text == "treasure_box_A")
				{
					// A box already opened is ignored, so each box can be chosen once.
					if (!this.hitGameObject.gameObject.GetComponent<e201w4_match_Treasure>().Get_Success())
					{
						this.hitGameObject.gameObject.GetComponent<e201w4_match_Treasure>().Set_Success();
						// Touch is switched off before the camera move, so clicks during the
						// flight are ignored until Enable_Touch.
						this.Disable_Touch();
						this.choice_Alphabet = "a";
						num = this.treasure_Box[0].gameObject.GetComponent<e201w4_match_Treasure>().Get_myCamera_Number();
						// One-second move to the box's slot camera. When it finishes, iTween calls
						// Arrived_Treansure on this object.
						iTween.MoveTo(this.targetCamera.gameObject, iTween.Hash(new object[]
						{
							"position",
							this.camera_Positions[num].gameObject.transform.position,
							"time",
                            1,
							"easeType",
							iTween.EaseType.easeInOutExpo,
							"oncomplete",
							"Arrived_Treansure",
							"oncompletetarget",
							base.gameObject
						}));
						iTween.RotateTo(this.targetCamera.gameObject, iTween.Hash(new object[]
						{
							"rotation",
							this.arrTreasure_CameraRotation[num],
							"easeType",
							iTween.EaseType.easeInOutExpo,
							"time",
                            1
                        }));
						this.good_Dialog.SetActive(true);
						// SendMessage also reaches any other component on the box that has a
						// Set_Success method.
						this.hitGameObject.SendMessage("Set_Success");
						this.CompleteCount--;
						this.gameSTATE = e201w4_match_GameSTATE.eStandBy;
					}
				}
				else if (text == "treasure_box_B")
				{
					if (!this.hitGameObject.gameObject.GetComponent<e201w4_match_Treasure>().Get_Success())
					{
						this.hitGameObject.gameObject.GetComponent<e201w4_match_Treasure>().Set_Success();
						this.Disable_Touch();
						this.choice_Alphabet = "b";
						num = this.treasure_Box[1].gameObject.GetComponent<e201w4_match_Treasure>().Get_myCamera_Number();
						iTween.MoveTo(this.targetCamera.gameObject, iTween.Hash(new object[]
						{
							"position",
							this.camera_Positions[num].gameObject.transform.position,
							"time",
                            1,
							"easeType",
							iTween.EaseType.easeInOutExpo,
							"oncomplete",
							"Arrived_Treansure",
							"oncompletetarget",
							base.gameObject
						}));
						iTween.RotateTo(this.targetCamera.gameObject, iTween.Hash(new object[]
						{
							"rotation",
							this.arrTreasure_CameraRotation[num],
							"easeType",
							iTween.EaseType.easeInOutExpo,
							"time",
                            1
                        }));
						this.good_Dialog.SetActive(true);
						this.hitGameObject.SendMessage("Set_Success");
						this.CompleteCount--;
						this.gameSTATE = e201w4_match_GameSTATE.eStandBy;
					}
				}
				else if (text == "treasure_box_C")
				{
					if (!this.hitGameObject.gameObject.GetComponent<e201w4_match_Treasure>().Get_Success())
					{
						this.hitGameObject.gameObject.GetComponent<e201w4_match_Treasure>().Set_Success();
						this.Disable_Touch();
						this.choice_Alphabet = "c";
						num = this.treasure_Box[2].gameObject.GetComponent<e201w4_match_Treasure>().Get_myCamera_Number();
						iTween.MoveTo(this.targetCamera.gameObject, iTween.Hash(new object[]
						{
							"position",
							this.camera_Positions[num].gameObject.transform.position,
							"time",
                            1,
							"easeType",
							iTween.EaseType.easeInOutExpo,
							"oncomplete",
							"Arrived_Treansure",
							"oncompletetarget",
							base.gameObject
						}));
						iTween.RotateTo(this.targetCamera.gameObject, iTween.Hash(new object[]
						{
							"rotation",
							this.arrTreasure_CameraRotation[num],
							"easeType",
							iTween.EaseType.easeInOutExpo,
							"time",
                            1
                        }));
						this.good_Dialog.SetActive(true);
						this.hitGameObject.SendMessage("Set_Success");
						this.CompleteCount--;
						this.gameSTATE = e201w4_match_GameSTATE.eStandBy;
					}
				}
				else if (text == "treasure_box_D")
				{
					if (!this.hitGameObject.gameObject.GetComponent<e201w4_match_Treasure>().Get_Success())
					{
						this.hitGameObject.gameObject.GetComponent<e201w4_match_Treasure>().Set_Success();
						this.Disable_Touch();
						this.choice_Alphabet = "d";
						num = this.treasure_Box[3].gameObject.GetComponent<e201w4_match_Treasure>().Get_myCamera_Number();
						iTween.MoveTo(this.targetCamera.gameObject, iTween.Hash(new object[]
						{
							"position",
							this.camera_Positions[num].gameObject.transform.position,
							"time",
                            1,
							"easeType",
							iTween.EaseType.easeInOutExpo,
							"oncomplete",
							"Arrived_Treansure",
							"oncompletetarget",
							base.gameObject
						}));
						iTween.RotateTo(this.targetCamera.gameObject, iTween.Hash(new object[]
						{
							"rotation",
							this.arrTreasure_CameraRotation[num],
							"easeType",
							iTween.EaseType.easeInOutExpo,
							"time",
                            1
                        }));
						this.good_Dialog.SetActive(true);
						this.hitGameObject.SendMessage("Set_Success");
						this.CompleteCount--;
						this.gameSTATE = e201w4_match_GameSTATE.eStandBy;
					}
				}
			}
		}
	}

	/// <summary>
	/// Throws NullReferenceException if no box has been chosen yet.
	/// </summary>
	public virtual string Get_choice_Alphabet()
	{
		return this.choice_Alphabet.ToString();
	}

	/// <summary>
	/// iTween completion callback. It turns on the match camera and restarts the match controller
	/// at its setup state.
	/// </summary>
	public virtual void Arrived_Treansure()
	{
		this.matchGame_Camera.gameObject.SetActive(true);
		this.matchGame_Controller.SendMessage("Set_eSetup");
	}

	/// <summary>
	/// Completion callback of Return_Base_Camera_Position. The state it sets makes the next Update
	/// show the success effect.
	/// </summary>
	public virtual void Arrived_Base()
	{
		this.gameSTATE = e201w4_match_GameSTATE.eOpen_Treasure;
	}

	/// <summary>
	/// Letters a–d map to effect indices 0–3. Any other value shows nothing.
	/// </summary>
	public virtual void Success_Open_Treasure()
	{
		string str = this.Get_choice_Alphabet();
		if (str == "a")
		{
			this.success_Treasure_Effect[0].SetActive(true);
		}
		else if (str == "b")
		{
			this.success_Treasure_Effect[1].SetActive(true);
		}
		else if (str == "c")
		{
			this.success_Treasure_Effect[2].SetActive(true);
		}
		else if (str == "d")
		{
			this.success_Treasure_Effect[3].SetActive(true);
		}
	}

	public virtual void Enable_Touch()
	{
		this.onTouch = true;
		this.ON_Wait_Touch_Effect();
	}

	public virtual void Disable_Touch()
	{
		this.onTouch = false;
		this.OFF_Wait_Touch_Effect();
	}

	public virtual bool Get_Touch()
	{
		return this.onTouch;
	}

	/// <summary>
	/// Lights the wait effect of each slot that holds an unopened box, so effects follow slots, not
	/// box letters.
	/// </summary>
	public virtual void ON_Wait_Touch_Effect()
	{
		int index = 0;
		GameObject[] array = this.treasure_Box;
		int i = 0;
		int length = array.Length;
		while (i < length)
		{
			if (!array[index].gameObject.GetComponent<e201w4_match_Treasure>().Get_Success())
			{
				this.touch_Wait_Effect[array[index].gameObject.GetComponent<e201w4_match_Treasure>().Get_myCamera_Number()].SetActive(true);
			}
			index++;
			i++;
		}
	}

	/// <summary>
	/// Turns every wait effect off, including those of opened boxes.
	/// </summary>
	public virtual void OFF_Wait_Touch_Effect()
	{
		int index = 0;
		GameObject[] array = this.touch_Wait_Effect;
		int i = 0;
		while (i < array.Length)
		{
			array[index].SetActive(false);
			index++;
			i++;
		}
	}

	/// <summary>
	/// Slot 4 of camera_Positions and of the rotation list is the base view.
	/// </summary>
	public virtual void Return_Base_Camera_Position()
	{
		iTween.MoveTo(this.targetCamera.gameObject, iTween.Hash(new object[]
		{
			"position",
			this.camera_Positions[4].gameObject.transform.position,
			"time",
			1,
			"easeType",
			iTween.EaseType.easeInOutExpo,
			"oncomplete",
			"Arrived_Base",
			"oncompletetarget",
			base.gameObject
		}));
		iTween.RotateTo(this.targetCamera.gameObject, iTween.Hash(new object[]
		{
			"rotation",
			this.arrTreasure_CameraRotation[4],
			"easeType",
			iTween.EaseType.easeInOutExpo,
			"time",
			1
		}));
	}

	/// <summary>
	/// These four methods each swing one lid to a local x rotation of 90 degrees over 2 seconds.
	/// </summary>
	public virtual void treasure_Box_Opened_Case_A()
	{
		iTween.RotateTo(this.treasure_Box_Opened_Case[0], iTween.Hash(new object[]
		{
			"islocal",
			true,
			"x",
			90,
			"time",
			2,
			"delay",
			0
		}));
	}

	public virtual void treasure_Box_Opened_Case_B()
	{
		iTween.RotateTo(this.treasure_Box_Opened_Case[1], iTween.Hash(new object[]
		{
			"islocal",
			true,
			"x",
			90,
			"time",
			2,
			"delay",
			0
		}));
	}

	public virtual void treasure_Box_Opened_Case_C()
	{
		iTween.RotateTo(this.treasure_Box_Opened_Case[2], iTween.Hash(new object[]
		{
			"islocal",
			true,
			"x",
			90,
			"time",
			2,
			"delay",
			0
		}));
	}

	public virtual void treasure_Box_Opened_Case_D()
	{
		iTween.RotateTo(this.treasure_Box_Opened_Case[3], iTween.Hash(new object[]
		{
			"islocal",
			true,
			"x",
			90,
			"time",
			2,
			"delay",
			0
		}));
	}
	
	public virtual void Main()
	{
	}
}
