/*
 * Drives a card-turning sequence from mouse clicks. Update starts a ClickCheck coroutine each
 * frame while touchState is set, and runs TimeCheck while bTime is set. A click that hits one of
 * cards locks input, disables that card's collider, messages the card, and then shows the number
 * and dialog for turnCnt after short delays. A card tap resets limitTime, which TimeCheck also
 * counts down, so the guide hand appears only after waitTime seconds without a tap.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cardTouchManager_S107 : MonoBehaviour
{
	//入力可かどうか
	public bool canInput = true;

	//Raycastの発射元となるカメラ
	public Camera targetCamera;

	//RaycastのRayを格納する変数
	private Ray ray;

	//Rayが衝突する対象の情報を格納するためのRayCastHit型の変数
	private RaycastHit hit;

	//Rayが衝突したオブジェクトの情報を扱うGameObject
	private GameObject hitGameObject;



	//全スクリプト内全ての（触れられる物の）オブジェクトがここに入る。↓
	public GameObject[] cards;

	//カードを捲る時のSE
	public AudioSource clickSE;

	//番号がフェードインする時のSE
	public AudioSource apperNumSE;



	//ターンカウント
	public int turnCnt;

	//カードに書かれた番号
	public GameObject[] number;

	//カードをめくると表示されるダイアログ
	public GameObject[] dialog;



	//カードのタッチ可/不可
	public bool touchState;

	//タイマーを動かすかどうか
	public bool bTime;

	//タイマー内の秒数
	private float limitTime;

	//何秒放置したらタイマーをスタートさせるか
	public float waitTime;

	//指を現す画像
	public GameObject guideHand;

	void Start()
	{
		//放置時間のカウントをリセット
		limitTime = waitTime;
	}

	void Update()
	{
		//タッチ可ならクリックチェックのコルーチンを実行
		if (touchState)
		{
			// A new coroutine starts every frame but acts only on the frame of a click; canInput,
			// cleared on a hit, stops a second click from running during the delays.
			StartCoroutine(ClickCheck());
		}

		if (bTime)
		{
			// limitTime drops by frame time; once it is below zero while touchState is set, it
			// resets to waitTime and guideHand shows again, so the hand reappears every waitTime
			// seconds of idling.
			TimeCheck();
		}
	}

	IEnumerator ClickCheck()
	{
		//もし、マウスが左クリックしたら
		if (Input.GetMouseButtonDown(0) && canInput)
		{
			//このカメラを底に、マウスのタッチジェスチャーの位置にRayを放つ（返す）...
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);

			//Rayが衝突するかどうかを判定
			if (Physics.Raycast(ray, out hit, 100))//100はRayの距離。
			{
				//Rayに当たったゲームオブジェクトをhitGameObjectに格納
				hitGameObject = hit.transform.gameObject;


				// Only objects listed in cards react; a hit on any other object does nothing.
				foreach (GameObject listItem in cards)
				{

					if (hitGameObject == listItem)//当たったのがカードなら
					{
						//入力停止
						canInput = false;

						//今触れてるcardの当たり判定を外してやる
						hitGameObject.collider.enabled = false;

						//何秒放置したらタイマーを開始するのリセット
						limitTime = waitTime;


						//もしゲームオブジェクトにgideHandが入っているなら！
						if (guideHand != null)
						{
							//表示を非表示にする
							guideHand.SetActive(false);
						}


						//当たり判定のあるスクリプトにタッチしたことを伝えに行く
						hitGameObject.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);


						//SE
						clickSE.Play();
						// The yields spread the reveal over time: the number shows 0.3 s after the
						// click and the dialog 0.2 s after that, both indexed by turnCnt, so
						// dialog needs as many entries as number.
						yield return new WaitForSeconds(0.3f);

						//数字をフェードインさせる
						number[turnCnt].SetActive(true);

						//もしターンカウントが０以外なら
						if (turnCnt != 0)
						{
							//一つ前の数字をフェードアウトさせる
							number[turnCnt - 1].SetActive(false);
						}


						//SE
						apperNumSE.Play();

						yield return new WaitForSeconds(0.2f);

						//ダイアログ表示
						dialog[turnCnt].SetActive(true);


						//当たり判定のあるスクリプトにタッチしたことを伝えに行く
						hitGameObject.SendMessage("SetBool", SendMessageOptions.DontRequireReceiver);


						//最後のターンになったら
						if (turnCnt == number.Length - 1)
						{
							for (int i = 0; i < cards.Length; i++)
							{
								cards[i].SendMessage("MoveCard", SendMessageOptions.DontRequireReceiver);
							}

						}





						// With number.Length 3, turns 0 and 1 advance turnCnt and re-enable input;
						// on turn 2 every card gets MoveCard, and turnCnt stays at 2 and canInput
						// stays false, so later clicks are ignored.
						if (turnCnt < number.Length - 1)
						{
							turnCnt++;

							//入力許可
							InputEnable();

						}

					}

				}
			}
		}

	}



	void InputEnable()
	{
		//入力許可
		canInput = true;
	}

	void TouchEnable()
	{
		//タッチを許可
		touchState = true;
	}

	void TimeEnable()
	{
		//タイマーのスタートを許可
		bTime = true;
	}

	//カードを触らないでいると、指マークを表示する
	void TimeCheck()
	{
		//タイマーが進んでいる
		limitTime -= Time.deltaTime;

		//もしlimitTimeが0未満でタッチ可なら
		if (!(limitTime >= 0) && touchState)
		{
			//限界を超えたら何秒を元に戻す
			limitTime = waitTime;

			//もしguideHandがnullでなければ、
			if (guideHand != null)
			{
				//手を表示させる
				guideHand.SetActive(true);
			}
		}
	}

}
