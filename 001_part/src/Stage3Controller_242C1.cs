/*
 * Lets the player pick colored paper pieces, drag them over a paper house and paste them on its
 * wall or roof. A pick stores the piece in hitObject and asks slotManager for a slot object. While
 * the piece is dragged, DragFeedBack tests its position, and the house is enlarged slightly only
 * while the spot is valid. On release, ActionObject sends the piece to the roof test or the wall
 * test by height. A passing piece is parented to the built house and counted; a failing one goes
 * back through Fail. After more than 10 pastes, the check button ends the stage.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class Stage3Controller_242C1 : MonoBehaviour
{
	public Touch_Controller touchController;

	public SlotManager_242C1 slotManager;

	public WaitingMessage waitingMessageObject;

	public GameObject paperHouseWall;

	public GameObject paperHouseRoof;

	public Transform wallRightTop;

	public Transform wallLeftDown;

	public Transform roofLeftCenter;

	public GameObject endStage;

	public Transform[] roofLeftPoint;

	public Transform roofRightCenter;

	public Transform[] roofRightPoint;

	public Transform makeWallObject;

	public Transform makeRoofObject;

	public Transform checkButtonEffect;

	public GameObject soundPaste;

	public GameObject soundFail;

	public GameObject soundSelect;

	public GameObject soundButton;

	public float moveSpeed;

	private GameObject hitObject;

	/// <summary>
	/// Counts pieces pasted on the wall or roof; the check button works only once this exceeds 10.
	/// </summary>
	private int decoCount;

	/// <summary>
	/// True while the house is shown enlarged, so scale changes happen only when the drag moves
	/// into or out of a valid spot.
	/// </summary>
	private bool feedback;

	/// <summary>
	/// The base scales are captured in Start so that enlarging always starts from the original size
	/// instead of compounding.
	/// </summary>
	private Vector3 paperHouseWallBaseScale;

	private Vector3 paperHouseRoofBaseScale;

	public Stage3Controller_242C1()
	{
		moveSpeed = 0.1f;
	}

	public virtual void Start()
	{
		paperHouseWallBaseScale = paperHouseWall.transform.localScale;
		paperHouseRoofBaseScale = paperHouseRoof.transform.localScale;
	}

	public virtual void Update()
	{
	}

	public virtual void HitObject(Transform t)
	{
		if (t != null)
		{
			string a = t.transform.gameObject.name.ToString();
			// Pieces are recognized by the name Unity gives to instantiated clones.
			if (a == "colorPaper(Clone)")
			{
				soundSelect.SetActive(true);
				hitObject = t.transform.gameObject;
				slotManager.CreateSlotObject(((Stage3Paper_242C1)hitObject.GetComponent(typeof(Stage3Paper_242C1))).GetmySlotNumber());
			}
			else if (a == "check_Button")
			{
				// At least 11 pasted pieces are needed; earlier presses do nothing.
				if (decoCount > 10)
				{
					soundButton.SetActive(false);
                    t.transform.gameObject.SetActive(false);
					End();
				}
			}
		}
	}

	public virtual void NULLHitObject()
	{
	}

	public virtual void DragObject(Transform t)
	{
		bool flag = true;
		if (!!hitObject)
		{
			// Only transitions act here: entering a valid spot enlarges the house, leaving one
			// restores it, and staying in either state changes nothing.
			if (feedback == false && DragFeedBack() == flag)
			{
				feedback = true;
				ScaleUpHouse();
			}
			else if (feedback == flag && !DragFeedBack())
			{
				feedback = false;
				ScaleRestoreHouse();
			}
		}
	}

	public virtual void ScaleUpHouse()
	{
		// The wall grows by 2% on x only (base x 1 becomes 1.02), while the roof grows by 2% on
		// all axes.
		float num = paperHouseWallBaseScale.x * 1.02f;
		Vector3 localScale = paperHouseWall.transform.localScale;
		localScale.x = num;
		paperHouseWall.transform.localScale = localScale;
		paperHouseRoof.transform.localScale = paperHouseRoofBaseScale * 1.02f;
	}

	public virtual void ScaleRestoreHouse()
	{
		paperHouseWall.transform.localScale = paperHouseWallBaseScale;
		paperHouseRoof.transform.localScale = paperHouseRoofBaseScale;
	}

	public virtual void ActionObject(Transform t)
	{
		ScaleRestoreHouse();
		if (!!hitObject)
		{
			// A drop at or above the wall's top-right marker is treated as a roof drop; anything
			// lower is a wall drop.
			if (hitObject.transform.position.y >= wallRightTop.position.y)
			{
				DecorationRoof(hitObject);
			}
			else
			{
				DecorationWall(hitObject);
			}
		}
	}

	public virtual void Fail()
	{
		soundFail.SetActive(true);
		// The slot manager receives the slot number and the piece before the piece tweens back to
		// its base position.
		slotManager.DestroySlotObject(((Stage3Paper_242C1)hitObject.GetComponent(typeof(Stage3Paper_242C1))).GetmySlotNumber(), hitObject.gameObject);
		((Stage3Paper_242C1)hitObject.GetComponent(typeof(Stage3Paper_242C1))).GotoBasePosition();
		hitObject = null;
	}

	/// <summary>
	/// Runs the same placement tests as ActionObject but with no side effects; the hover
	/// enlargement uses it.
	/// </summary>
	public virtual bool DragFeedBack()
	{
		bool result = false;
		if (!!hitObject)
		{
			if (hitObject.transform.position.y >= wallRightTop.position.y)
			{
				if (DecorationRoofFeedBack(hitObject))
				{
					result = true;
				}
			}
			else if (DecorationWallFeedBack(hitObject))
			{
				result = true;
			}
		}
		return result;
	}

	public virtual void DecorationWall(GameObject go)
	{
		// Accepts only positions above the bottom-left marker and strictly between the two markers
		// on x. There is no upper bound here because ActionObject already sends higher drops to
		// the roof test.
		if (go.transform.position.y > wallLeftDown.position.y)
		{
			if (go.transform.position.x > wallLeftDown.position.x)
			{
				if (go.transform.position.x < wallRightTop.position.x)
				{
					go.transform.parent = makeWallObject.transform;
					// 6.53 is the z the piece moves to when it is pasted on the wall.
					go.SendMessage("Decoration", 6.53f);
					decoCount++;
					soundPaste.SetActive(true);
				}
				else
				{
					Fail();
				}
			}
			else
			{
				Fail();
			}
		}
		else
		{
			Fail();
		}
	}

	public virtual bool DecorationWallFeedBack(GameObject go)
	{
		int result;
		if (go.transform.position.y > wallLeftDown.position.y)
		{
			if (go.transform.position.x > wallLeftDown.position.x)
			{
				if (go.transform.position.x < wallRightTop.position.x)
				{
					result = 1;
				}
				else
				{
					result = 0;
				}
			}
			else
			{
				result = 0;
			}
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	public virtual void DecorationRoof(GameObject go)
	{
		Vector2 target = default(Vector2);
		Vector2 source = default(Vector2);
		Vector2 inter = default(Vector2);
		Vector2 BP = default(Vector2);
		Vector2 BP2 = default(Vector2);
		float num = default(float);
		Vector2 AP = default(Vector2);
		// The roof is split at point 1 on x: drops left of it use the left triangle, and all
		// others use the right one.
		if (go.transform.position.x < roofLeftPoint[1].position.x)
		{
			target = new Vector2(go.transform.position.x, go.transform.position.y);
			source = new Vector2(roofLeftCenter.position.x, roofLeftCenter.position.y);
			inter = new Vector2(roofLeftPoint[0].position.x, roofLeftPoint[0].position.y);
			BP = new Vector2(roofLeftPoint[1].position.x, roofLeftPoint[1].position.y);
			BP2 = new Vector2(roofLeftPoint[2].position.x, roofLeftPoint[2].position.y);
			// GetIntersectPoint returns true when two segments do not cross. The piece therefore
			// passes only if the line from it to this half's center crosses none of the three
			// edges between points 0, 1 and 2.
			bool a = GetIntersectPoint(target, source, inter, BP2);
			bool b = GetIntersectPoint(target, source, inter, BP);
			bool c = GetIntersectPoint(target, source, BP2, BP);
			if (!a || !b || !c)
			{
				Fail();
			}
			else
			{
				num = 6.23f;
				AP = new Vector2(go.transform.position.x, go.transform.position.y);
				// Depth starts at 6.23, then adds up to 0.22 by horizontal distance from point 0
				// and up to 0.45 by height above point 1; Lerp clamps both fractions to 0..1. A
				// piece 0.34 from point 0 and 0.2625 above point 1 gets 6.23 + 0.11 + 0.225 =
				// 6.565.
				num += Mathf.Lerp(0, 0.22f, Mathf.Abs(AP.x - inter.x) / 0.68f);
				num += Mathf.Lerp(0, 0.45f, (AP.y - BP.y) / 0.525f);
				go.transform.parent = makeRoofObject.transform;
				// Look target 0 selects the left turn that the piece makes once it settles.
				go.SendMessage("SetLookTargetNumber", 0);
				go.SendMessage("Decoration", num);
				decoCount++;
				soundPaste.SetActive(true);
			}
		}
		else
		{
			target = new Vector2(go.transform.position.x, go.transform.position.y);
			source = new Vector2(roofRightCenter.position.x, roofRightCenter.position.y);
			inter = new Vector2(roofRightPoint[0].position.x, roofRightPoint[0].position.y);
			BP = new Vector2(roofRightPoint[1].position.x, roofRightPoint[1].position.y);
			BP2 = new Vector2(roofRightPoint[2].position.x, roofRightPoint[2].position.y);
			bool d = GetIntersectPoint(target, source, inter, BP2);
			bool e = GetIntersectPoint(target, source, inter, BP);
			bool f = GetIntersectPoint(target, source, BP2, BP);
			if (!d || !e || !f)
			{
				Fail();
			}
			else
			{
				num = 6.23f;
				AP = new Vector2(go.transform.position.x, go.transform.position.y);
				// On the right half, the x term shrinks from 0.22 at point 1 to 0 at 0.68 to its
				// right.
				num += Mathf.Lerp(0.22f, 0, (AP.x - BP.x) / 0.68f);
				num += Mathf.Lerp(0, 0.45f, (AP.y - BP.y) / 0.525f);
				go.transform.parent = makeRoofObject.transform;
				go.SendMessage("SetLookTargetNumber", 1);
				go.SendMessage("Decoration", num);
				decoCount++;
				soundPaste.SetActive(true);
			}
		}
	}

	public virtual bool DecorationRoofFeedBack(GameObject go)
	{
		Vector2 target = default(Vector2);
		Vector2 source = default(Vector2);
		Vector2 inter = default(Vector2);
		Vector2 BP = default(Vector2);
		Vector2 BP2 = default(Vector2);
		int result;
		if (go.transform.position.x < roofLeftPoint[1].position.x)
		{
			target = new Vector2(go.transform.position.x, go.transform.position.y);
			source = new Vector2(roofLeftCenter.position.x, roofLeftCenter.position.y);
			inter = new Vector2(roofLeftPoint[0].position.x, roofLeftPoint[0].position.y);
			BP = new Vector2(roofLeftPoint[1].position.x, roofLeftPoint[1].position.y);
			BP2 = new Vector2(roofLeftPoint[2].position.x, roofLeftPoint[2].position.y);
			bool a = GetIntersectPoint(target, source, inter, BP2);
			bool b = GetIntersectPoint(target, source, inter, BP);
			bool c = GetIntersectPoint(target, source, BP2, BP);
			if (!a || !b || !c)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
		}
		else
		{
			target = new Vector2(go.transform.position.x, go.transform.position.y);
			source = new Vector2(roofRightCenter.position.x, roofRightCenter.position.y);
			inter = new Vector2(roofRightPoint[0].position.x, roofRightPoint[0].position.y);
			BP = new Vector2(roofRightPoint[1].position.x, roofRightPoint[1].position.y);
			BP2 = new Vector2(roofRightPoint[2].position.x, roofRightPoint[2].position.y);
			bool d = GetIntersectPoint(target, source, inter, BP2);
			bool e = GetIntersectPoint(target, source, inter, BP);
			bool f = GetIntersectPoint(target, source, BP2, BP);
			if (!d || !e || !f)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
		}
		return result != 0;
	}

	/// <summary>
	/// Tests segment A (AP1 to AP2) against segment B (BP1 to BP2). num3 is the cross product of
	/// their directions, and num and num2 are the positions of the crossing along A and B. Parallel
	/// segments and crossings outside either segment give true. A crossing inside both gives false,
	/// unless both numerators are 0.
	/// </summary>
	public virtual bool GetIntersectPoint(Vector2 AP1, Vector2 AP2, Vector2 BP1, Vector2 BP2)
	{
		double num = default(double);
		double num2 = default(double);
		double num3 = (BP2.y - BP1.y) * (AP2.x - AP1.x) - (BP2.x - BP1.x) * (AP2.y - AP1.y);
		int result;
		if (num3 == 0)
		{
			result = 1;
		}
		else
		{
			double num4 = (BP2.x - BP1.x) * (AP1.y - BP1.y) - (BP2.y - BP1.y) * (AP1.x - BP1.x);
			double num5 = (AP2.x - AP1.x) * (AP1.y - BP1.y) - (AP2.y - AP1.y) * (AP1.x - BP1.x);
			num = num4 / num3;
			num2 = num5 / num3;
			// Example: A (0,0)-(2,0) and B (1,-1)-(1,1) give num3 4, num4 2 and num5 2, so both
			// positions are 0.5, the segments cross and the result is false.
			bool flag = num < 0 || (float)num > 1 || num2 < 0 || (float)num2 > 1;
			result = ((!flag) ? ((num4 == 0 && num5 == 0) ? 1 : 0) : 1);
		}
		return result != 0;
	}

	public virtual void End()
	{
		// DontDestroyOnLoad keeps the parents of the pasted wall and roof pieces alive when a new
		// scene loads.
		UnityEngine.Object.DontDestroyOnLoad(makeWallObject.gameObject);
		UnityEngine.Object.DontDestroyOnLoad(makeRoofObject.gameObject);
		endStage.SetActive(true);
	}

	public virtual void Main()
	{
	}
}
