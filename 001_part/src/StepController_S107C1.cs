/*
 * Sequences the carousel's turns. StartSetting activates one of four start objects at random.
 * TurnSetting picks two distinct indices, turns the center and pillar back one step and counts the
 * turn, while PassTurnSetting turns them forward. Both paths lead to MoveUp, which raises UImenu
 * and then shows the effect and dialog. EndSuccess plays the finale and then activates the next
 * scene.
 */
using UnityEngine;
using System.Collections;

public class StepController_S107C1 : MonoBehaviour 
{
	public int rand;
	public GameObject[] startHorse;
	public int turnCnt;
	public int MoveUpCnt = -1;
	public GameObject merryGoRound;
	public GameObject merryGoRoundCenter;
	public GameObject UImenu;
	public Animator animator;
	public int[] index_rand;
	public int delayTime;
	public GameObject merryGoRoundpillar;
	public GameObject eff;
	public GameObject dialog;
	public AudioSource UpUISound;

	public GameObject nextScene;

	public GameObject bgm1;
	public GameObject bgm2;

	public GameObject horses_1;
	public GameObject horses_2;

	public virtual void Start()
	{
		StartSetting();
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void StartSetting()
	{
		// rand is 0 to 3, so startHorse needs four entries; MoveUp compares it with the turn
		// count.
		rand = Random.Range(0, 4);
		
		startHorse[rand].SetActive(true);
	}
	
	public virtual IEnumerator EndSuccess()
	{
		bgm1.SetActive(false);
		
		// Everything below is queued only after this wait, so the tween delays count from here.
		yield return new WaitForSeconds(0.5f);
		bgm2.SetActive(true);
		
		// The two groups alternate between heights 0.7 and 0.5 on one-second delays, horses_2
		// starting a second later; the last tween ends 8 s after queuing.
		iTween.MoveTo (horses_1.gameObject, iTween.Hash ("y", 0.7f, "easeType", iTween.EaseType.easeOutQuad, "delay", 0, "time", 1));
		iTween.MoveTo (horses_1.gameObject, iTween.Hash ("y", 0.5f, "easeType", iTween.EaseType.easeOutQuad, "delay", 1, "time", 1));
		iTween.MoveTo (horses_2.gameObject, iTween.Hash ("y", 0.7f, "easeType", iTween.EaseType.easeOutQuad, "delay", 1, "time", 1));
		iTween.MoveTo (horses_2.gameObject, iTween.Hash ("y", 0.5f, "easeType", iTween.EaseType.easeOutQuad, "delay", 2, "time", 1));
		iTween.MoveTo (horses_1.gameObject, iTween.Hash ("y", 0.7f, "easeType", iTween.EaseType.easeOutQuad, "delay", 2, "time", 1));
		iTween.MoveTo (horses_1.gameObject, iTween.Hash ("y", 0.5f, "easeType", iTween.EaseType.easeOutQuad, "delay", 3, "time", 1));
		iTween.MoveTo (horses_2.gameObject, iTween.Hash ("y", 0.7f, "easeType", iTween.EaseType.easeOutQuad, "delay", 3, "time", 1));
		iTween.MoveTo (horses_1.gameObject, iTween.Hash ("y", 0.7f, "easeType", iTween.EaseType.easeOutQuad, "delay", 4, "time", 1));
		iTween.MoveTo (horses_2.gameObject, iTween.Hash ("y", 0.5f, "easeType", iTween.EaseType.easeOutQuad, "delay", 4, "time", 1));
		iTween.MoveTo (horses_1.gameObject, iTween.Hash ("y", 0.5f, "easeType", iTween.EaseType.easeOutQuad, "delay", 5, "time", 1));
		iTween.MoveTo (horses_2.gameObject, iTween.Hash ("y", 0.7f, "easeType", iTween.EaseType.easeOutQuad, "delay", 5, "time", 1));
		iTween.MoveTo (horses_1.gameObject, iTween.Hash ("y", 0.7f, "easeType", iTween.EaseType.easeOutQuad, "delay", 6, "time", 1));
		iTween.MoveTo (horses_2.gameObject, iTween.Hash ("y", 0.5f, "easeType", iTween.EaseType.easeOutQuad, "delay", 6, "time", 1));
		iTween.MoveTo (horses_1.gameObject, iTween.Hash ("y", 0.5f, "easeType", iTween.EaseType.easeOutQuad, "delay", 7, "time", 1));
		iTween.MoveTo (horses_2.gameObject, iTween.Hash ("y", 0.7f, "easeType", iTween.EaseType.easeOutQuad, "delay", 7, "time", 1));

		// iTween RotateBy counts y in full turns, so -1.173 is about 422 degrees over 7 s after
		// 0.5 s; both tweens call NextScene, and activating twice changes nothing.
		iTween.RotateBy(merryGoRoundCenter, iTween.Hash("y", -1.173f, "delay", 0.5f, "time", 7, "easeType", iTween.EaseType.linear, "oncomplete", "NextScene", "oncompletetarget", this.gameObject));
		iTween.RotateBy(merryGoRoundpillar, iTween.Hash("y", -1.173f, "delay", 0.5f, "time", 7, "easeType", iTween.EaseType.linear, "oncomplete", "NextScene", "oncompletetarget", this.gameObject));
	}
	
	public virtual void NextScene()
	{
		nextScene.SetActive(true);
	}
	
	public virtual IEnumerator PassTurnSetting()
	{
		// This turns forward by the step TurnSetting turns back; MoveUp starts after 1 s, just as
		// the rotation begins.
		iTween.RotateBy(merryGoRoundCenter, iTween.Hash("y", 0.167f, "time", 2, "delay", 1, "easeType", iTween.EaseType.linear));
		iTween.RotateBy(merryGoRoundpillar, iTween.Hash("y", 0.167f, "time", 2, "delay", 1, "easeType", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(1);
		StartCoroutine(MoveUp());
	}
	
	public virtual void TurnSetting()
	{
		// Rerolls until the two values differ. On a match, a is decremented and the same slot is
		// drawn again; for example, 2 then 2 redraws slot 1. index_rand needs two entries.
		for (int a = 0; a < 2; a++)
		{
			index_rand[a] = Random.Range(0, 4);
			
			for (int b = 0; b < a; b++)
			{
				if (index_rand[a] == index_rand[b])
				{
					a--;
					break;
				}
			}
		}
		
		//指定した角度(ここでは-60度)まで 2 秒かけて指定の位置に回転させる
		iTween.RotateBy(merryGoRoundCenter, iTween.Hash("y", -0.167f, "time", 2, "delay", 1, "easeType", iTween.EaseType.linear, "oncomplete", "MoveUp", "oncompletetarget", this.gameObject));
		iTween.RotateBy(merryGoRoundpillar, iTween.Hash("y", -0.167f, "time", 2, "delay", 1, "easeType", iTween.EaseType.linear, "oncomplete", "MoveUp", "oncompletetarget", this.gameObject));
		
		turnCnt++;
	}
	
	public virtual IEnumerator MoveUp()
	{
		// turnCnt was incremented before the tweens finished, so this waits only on turn rand + 1.
		// With rand 2, the third TurnSetting makes turnCnt 3. PassTurnSetting leaves the count
		// alone.
		if (rand == turnCnt - 1)
		{
			yield return new WaitForSeconds(delayTime);
		}

		UpUISound.Play ();
		// The target is read now, so each call climbs a further 2.5 above UImenu's current height.
		iTween.MoveTo(UImenu, iTween.Hash("y", UImenu.transform.position.y + 2.5f, "time", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "Effcreated", "oncompletetarget", this.gameObject)); 
	}
	
	public virtual void Effcreated()
	{
		eff.SetActive(true);
		dialog.SetActive(true);
	}

	public virtual void Main() {}
}
