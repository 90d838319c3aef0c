/*
 * Runs a fixed number of cookie-decorating rounds driven by taps on the current cookie.
 * GameSetting picks the round's cookie, starts its intro item and advances playCnt, so playCnt is
 * one-based during play. Update turns presses and drags into reactions, decoration spawns and a
 * press count. TouchCntCheck ends the round when that count reaches the round's target. Touch
 * stays off until SetIsTouchEnable is called, and a later round starts only when GameSetting runs
 * again.
 */
using System;
using UnityEngine;

[Serializable]
public class CookieDecoratingCon_S108_C2 : MonoBehaviour
{
	public GameObject preGameConObj;

	public GameObject[] decoCookieCandidates;

	public GameObject decoCookie;

	public GameObject[] decorations;

	public GameObject[] startActionItems;

	public GameObject actionItem;

	public GameObject endActionItem;

	public GameObject[] reactionCutScenes;

	public GameObject decoCompleteCutScene;

	public GameObject[] decoGuides;

	public Camera cam;

	public int playCnt;

	public int playNum = 4;

	public int touchCnt;

	public int[] touchNums;

	public bool isTouchEnable;

	protected Ray ray;
	protected RaycastHit hit;
	protected GameObject hitObj;
	protected float checkTime01;
	protected float checkTime02;

	public virtual void Start()
	{
		GameSetting();
	}

	public virtual void GameSetting()
	{
		// Reaching playNum finishes the game without advancing playCnt; with playNum 4, the fifth
		// call finishes.
		if (playCnt == playNum)
		{
			GameFinish();
			return;
		}
		decoCookie = decoCookieCandidates[playCnt];
		startActionItems[playCnt].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		playCnt++;
	}

	public virtual void Update()
	{
		if (isTouchEnable)
		{
			ray = cam.ScreenPointToRay(Input.mousePosition);
			if (Input.GetMouseButtonDown(0))
			{
				if (Physics.Raycast(ray, out hit, 100f))
				{
					hitObj = hit.transform.gameObject;
					if (hitObj == decoCookie)
					{
						checkTime01 = Time.time;
						checkTime02 = Time.time;
						// A random reaction plays only if none is already showing: any active one
						// breaks the loop, and the pick happens only on reaching the last index.
						for (int i = 0; i < reactionCutScenes.Length; i++)
						{
							if (reactionCutScenes[i].active)
							{
								break;
							}
							else if (i == reactionCutScenes.Length - 1)
							{
								reactionCutScenes[UnityEngine.Random.Range(0, reactionCutScenes.Length)].active = true;
							}
						}
					}
				}
			}
			if (Input.GetMouseButton(0))
			{
				if (Physics.Raycast(ray, out hit, 100f))
				{
					// Spawns at most one decoration per 0.1 s, and only within 3 s of the press,
					// so one held drag yields roughly 30 pieces at most.
					if (checkTime02 + 0.1f < Time.time)
					{
						if (hit.transform.gameObject == decoCookie)
						{
							if (checkTime01 + 3f > Time.time)
							{
								UnityEngine.Object.Instantiate(decorations[UnityEngine.Random.Range(0, decorations.Length)], new Vector3(hit.point.x, hit.point.y + 0.01f, hit.point.z), Quaternion.identity);
							}
						}
						checkTime02 = Time.time;
					}
				}
			}
			if (Input.GetMouseButtonUp(0))
			{
				if (hitObj == decoCookie)
				{
					touchCnt++;
					hitObj = null;
				}
			}
		}
		TouchCntCheck();
	}

	public virtual void SetIsTouchEnable()
	{
		isTouchEnable = true;
	}

	public virtual void SetIsTouchDisable()
	{
		isTouchEnable = false;
	}

	public virtual void TouchCntCheck()
	{
		// Round 1 compares against touchNums[0]; with touchNums[0] = 3, the third release on the
		// cookie ends the round and resets the count.
		if (touchCnt == touchNums[playCnt - 1])
		{
			SetIsTouchDisable();
			decoGuides[playCnt - 1].active = false;
			actionItem.SendMessage("SetIndex", playCnt - 1, SendMessageOptions.DontRequireReceiver);
			actionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			touchCnt = 0;
		}
	}

	public virtual void GameFinish()
	{
		endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Main()
	{
	}
}
