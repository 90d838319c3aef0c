/*
 * Runs a drag-and-drop matching round in which the player drags red or blue shells onto a
 * highlighted outline of the same color until complateCount reaches _TOTALCOMPLATECOUNT (6), then
 * an ending sequence plays. Update drives a small state machine: after Set_eSetup it resets the
 * count, starts the idle-hint timer, turns on the camera and then listens for input, calling
 * Drag_Listener only while the touch flag is on. Drag_Listener picks a shell by raycast, moves it
 * with the cursor and, on release, either snaps it into the current outline slot or sends it back.
 * complateCount is the shared index into shell_Outline and shell_Outline_Position, and touch stays
 * off from each success until Next_Outline_Shell's scale tween calls Enable_Touch.
 * Play_Wait_Dialog reschedules itself every ten seconds until a press or Ending_Game cancels it.
 */
using UnityEngine;

//2014.1.18 UIコンポーネント、シェル動作コンポーネント実装
//2014.1.21 2色のシェルの外枠を用意。フロートパネルに表示する外枠に入れれば成功で、外枠が置かれている場所に移動する
//成功時の外枠入れ替わりトリガー実装。ビームエフェクトが出現する
//セリフ、難易度調整、正解時のエフェクト修正

[System.Serializable]
public class s208C1_Game2_Manager : MonoBehaviour {
	
	//ゲームマネージャー
	private epS208C1_Game2_GameSTATE gameSTATE = epS208C1_Game2_GameSTATE.eStandBy;
	
	
	/// <summary>
	/// Filled by the raycast in Drag_Listener and read only within the same press.
	/// </summary>
	private RaycastHit hit;
	private GameObject hitGameObject;
	
	/// <summary>
	/// Holds the Ray from ScreenPointToRay as a boxed object; it is cast back to Ray before
	/// Physics.Raycast.
	/// </summary>
	private System.Object ray;
	
	private GameObject nowSelectObject;
	private bool onMouseDrag = false;
	/// <summary>
	/// Screen-space position of the grabbed shell; only its z, the depth from the camera, is
	/// reused, so the dragged shell stays at that depth while it follows the cursor.
	/// </summary>
	private Vector3 targetScreenPos;
	/// <summary>
	/// Shell position minus the cursor's world point at grab time, so the shell keeps its place
	/// under the finger instead of jumping its centre onto the cursor.
	/// </summary>
	private Vector3 targetOffset;
	
	/// <summary>
	/// Gates Drag_Listener; false from setup and after each success until Enable_Touch runs.
	/// </summary>
	private bool onTouch;
	
	/// <summary>
	/// Number of successful placements that ends the round; shell_Outline and
	/// shell_Outline_Position need at least this many entries because complateCount indexes them.
	/// </summary>
	private int _TOTALCOMPLATECOUNT = 6;
	
	//ゲーム材料オブジェクト(ビーちゃん、シェルが三個ずつ宙に浮かんでいるオブジェクト)
	public GameObject[] shell_Positions;
	public GameObject[] shell_Red;
	public GameObject[] shell_Blue;
	public GameObject[] shell_Outline;//がいわく
	public GameObject[] shell_Outline_Position;//指定場所
	
	/// <summary>
	/// Index of the outline currently waiting to be filled; it rises by one per success.
	/// </summary>
	private int complateCount;//クリア数
	
	public Camera targetCamera;
	
	public GameObject[] success_Dialog;	//成功セリフ。こちらだと流石に数がいるので、気にせず少なく
	public GameObject[] Wait_Dialog;	//放置セリフ
	public GameObject ending_Dialog;	//ゲームクリアセリフ
	
	public GameObject success_Effect;	//シェルが成功場所に移動した時のエフェクト
	public AudioClip good_SE;
	
	public GameObject ending_Effect;	//シェル出現時のエフェクト
	public AudioClip ending_Sound;
	
	//UIのパネルそのもの。エンディング時に下に下がるのに使う
	public GameObject ui_Object;
	
	//装飾が終わり、マイクをクリックした時点で現れる物
	public GameObject shell_Necklace;
	
	//案内手
	public GameObject guide_Hand;
	//ビビり音
	public AudioClip bad_SE;
	
	// Use this for initialization
	public virtual void Start () {

	}
	
	// Update is called once per frame
	public virtual void Update () {
		GameState ();
	}
	
	//ゲーム中の状況を分岐させる
	public virtual void GameState () {
		switch (gameSTATE) {
		case epS208C1_Game2_GameSTATE.eStandBy:
			break;
		case epS208C1_Game2_GameSTATE.eSetup:
			// Touch starts off here and is turned on only through Enable_Touch.
			Disable_Touch ();
			nowSelectObject = null;
			complateCount = 0;

			gameSTATE = epS208C1_Game2_GameSTATE.eStart;
			break;
			
		case epS208C1_Game2_GameSTATE.eStart:
			// First idle hint fires after ten seconds without a press.
			Invoke ("Play_Wait_Dialog", 10);
			
			targetCamera.gameObject.SetActive (true);
			gameSTATE = epS208C1_Game2_GameSTATE.eTouchListner;
			break;
			
		case epS208C1_Game2_GameSTATE.eTouchListner:
			
			if ( Get_Touch () ) {
				Drag_Listener();}
			
			break;
			
		case epS208C1_Game2_GameSTATE.eEnd:
			
			break;
		}
	}

	public virtual void Set_eSetup () {
		gameSTATE = epS208C1_Game2_GameSTATE.eSetup;
	}
	public virtual void Set_eTouchListner () {
		gameSTATE = epS208C1_Game2_GameSTATE.eTouchListner;
	}
	
	//ドラッグリスナー
	public virtual void Drag_Listener () {
		
		// A press is handled only when nothing is held, so a second press during a drag cannot
		// pick another shell.
		if( Input.GetMouseButtonDown (0) && nowSelectObject == null) {
			
			ray = targetCamera.ScreenPointToRay (Input.mousePosition);
			
			onMouseDrag = true;
			
			// Any press, hit or miss, stops the pending idle hint; the release reschedules it.
			CancelInvoke ("Play_Wait_Dialog");
			
			// The ray only reaches 50 units from the camera.
			if( Physics.Raycast( ((Ray) ray), out hit, 50 ) ){
				
				//ビーちゃんとシェル以外側と干渉してない
				if (hit.transform.gameObject.name == "shell_blue_UI" || hit.transform.gameObject.name == "shell_red_UI" ) {
					
					//タイムスケールが0の時は戻る
					if( Time.timeScale == 0 )
						return;
					
						// The shell is selected before the color test; completed shells have their
						// colliders off, so the ray normally cannot reach them.
						nowSelectObject = hit.transform.gameObject;
						
						if( nowSelectObject.gameObject.GetComponent<s208C1_Shell>().Get_Color () != "complate" ){
							
							// Pulls the shell to z 4.9 so it sits just in front of the other
							// pieces while dragged.
							nowSelectObject.gameObject.transform.position =
								new Vector3(
									nowSelectObject.gameObject.transform.position.x,
									nowSelectObject.gameObject.transform.position.y,
									4.9f	//オブジェクトにほぼ重なってちょうど良い
									);
							
							// The depth stored here is what keeps ScreenToWorldPoint in the drag
							// step on the same plane.
							targetScreenPos = targetCamera.WorldToScreenPoint(
								nowSelectObject.gameObject.transform.position);//スクリーン位置
							targetOffset =
								nowSelectObject.gameObject.transform.position -
								targetCamera.ScreenToWorldPoint(
									new Vector3 (
										Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));//オフセット
							
						}
					
				}
			}
		} else if ( Input.GetMouseButtonUp (0) &&
			nowSelectObject ) {
			
			//オブジェクトドラッグ判定リセット
			onMouseDrag = false;
			
			// Restarts the idle hint. Success needs the shell within 0.3 units of the current
			// outline and the same color string; for example a red shell released 0.25 away from a
			// red outline succeeds, while 0.4 away or onto a blue outline fails.
			Invoke("Play_Wait_Dialog",  10);
			
			//知らせる色と選択中のオブジェクトの色
			if( onTrigger_Distant ( nowSelectObject.gameObject.transform.position,
								   shell_Outline[complateCount].gameObject.transform.position)
				
				&&

				shell_Outline[complateCount].GetComponent<s208C1_shell_Outline>().Get_Color () ==
				nowSelectObject.gameObject.GetComponent<s208C1_Shell>().Get_Color ()
					
				) {
				
				//タッチ判定をオフ
				Disable_Touch ();
				
				//割り当てられた外枠に移動させる
				iTween.MoveTo(nowSelectObject.gameObject, shell_Outline_Position[complateCount].gameObject.transform.position, 0.2f);
				
				//移動した先にエフェクトを表示
				GameObject clone = Instantiate(success_Effect, shell_Outline_Position[complateCount].gameObject.transform.position, success_Effect.gameObject.transform.rotation);
				clone.SetActive ( true );
				
				//成功時音を鳴らす
				audio.PlayOneShot (good_SE);
				
				//知らせの方は見えないように
				shell_Outline[complateCount].SetActive (false);
				
				//選択したオブジェクトに指定場所に存在する色情報を伝える
				switch( nowSelectObject.gameObject.GetComponent<s208C1_Shell>().Get_Color () ) {
					
				// Set_Color to complate comes before the loop so the just-placed shell is skipped;
				// the loop then activates the first not-yet-complete shell in array order, which
				// may already be active.
				case "red":
					//色を変える
					nowSelectObject.gameObject.GetComponent<s208C1_Shell>().Set_Color ( "complate" );
					
					//一番初めに有効化していないオブジェクトを有効化する
					foreach( GameObject g in shell_Red ) {
						if( g.gameObject.GetComponent <s208C1_Shell>().Get_Color () != "complate" ) {
							g.gameObject.SetActive (true);
							break;
						}
					}
					
					break;
					
				case "blue":
					//色を変える
					nowSelectObject.gameObject.GetComponent<s208C1_Shell>().Set_Color ( "complate" );
					
					//一番初めに有効化していないオブジェクトを有効化する
					foreach( GameObject g in shell_Blue ) {
						if( g.gameObject.GetComponent <s208C1_Shell>().Get_Color () != "complate" ) {
							g.gameObject.SetActive (true);
							break;
						}
					}
					
					break;
					
				}
				
				//成功時カメラの向きに干渉してこない位置に移動させる
				nowSelectObject.gameObject.transform.position =
					new Vector3(
						nowSelectObject.gameObject.transform.position.x,
						nowSelectObject.gameObject.transform.position.y,
						5f);
				
				
				//コライダー停止
				shell_Outline[complateCount].gameObject.renderer.collider.enabled = false;
				// With both colliders off, neither the filled outline nor the placed shell can be
				// hit again; the count then rises, and at 6 Ending_Game runs after 1 s, otherwise
				// Next_Outline_Shell shows the outline at the new index after 1 s.
				nowSelectObject.gameObject.renderer.collider.enabled = false;
				
				//色について移動した場合はクリアカウンタにプラス
				complateCount ++;
				
				//complateCount = カウンタが全体オブジェクト総数と一致している場合ゲーム終了しかない
				if( complateCount >= _TOTALCOMPLATECOUNT )
					Invoke ("Ending_Game", 1);
				
				//まだ終わりでないなら次の外枠に移行
				else
					Invoke ("Next_Outline_Shell", 1);
				
			}
			
			//条件を満たさないなら元に戻す
			else {
				// On failure the shell tweens back to its saved base position and touch stays on,
				// so the player can try again at once.
				nowSelectObject.SendMessage ("gotoBackPosition");
				
				audio.PlayOneShot( bad_SE );
			}
			
			//選択中のオブジェクトをリセット
			nowSelectObject = null;
			
		}
		
		
		//ドラッグしているとき
		if( nowSelectObject && onMouseDrag && nowSelectObject.gameObject.GetComponent<s208C1_Shell>().Get_Color () != "complate" ) {
			
			//マウス座標
			Vector3 _tpos = new Vector3( Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z );
			
			//ドラッグさせているオブジェクトの座標 = カメラ＋マウス位置＋オフセット
			Vector3 _tobj = targetCamera.ScreenToWorldPoint ( _tpos ) + targetOffset;
			// Cursor point at the recorded depth plus the grab offset, recomputed every frame
			// while the button is held.
			nowSelectObject.gameObject.transform.position = _tobj;
			
			float _tz = _tobj.z;
			nowSelectObject.gameObject.transform.position =
				new Vector3(
					nowSelectObject.gameObject.transform.position.x,
					nowSelectObject.gameObject.transform.position.y,
					_tz);
			
		}
		
	}
	
	//ゲーム中にタッチ判定をオンにする関数
	public virtual void Enable_Touch () {
		onTouch = true;
	}
	
	//ゲーム中にタッチ判定をオフにする関数
	public virtual void Disable_Touch () {
		onTouch = false;
	}
	
	//ゲーム中にタッチできるかチェックするための関数
	public virtual bool Get_Touch () {
		return onTouch;
	}
	
	//タイムオーバー
	public virtual void Play_Wait_Dialog () {
		// Rescheduling itself first makes this a ten-second loop that only CancelInvoke stops.
		Invoke ("Play_Wait_Dialog", 10);
		// Integer Random.Range excludes the upper bound, so any index of Wait_Dialog can be
		// chosen; the array must not be empty.
		Wait_Dialog[ Random.Range(0, Wait_Dialog.Length) ].SetActive (true);
		
		//色が変わった物以外全部に専用プログラムを送る
		foreach( GameObject g in shell_Red ){
			// Only active shells pulse, and each shell skips the pulse itself once it is complate.
			if( g.active )
				g.gameObject.SendMessage("SizeUpAndDown");
		}
		
		foreach( GameObject g in shell_Blue ){
			if( g.active )
				g.gameObject.SendMessage("SizeUpAndDown");
		}
	}
	
	//オブジェクト二つの座標の距離判定を出す
	public virtual bool onTrigger_Distant (Vector3 me, Vector3 target) {
		float _distant = Vector3.Distance ( me, target);
		// Inclusive, so exactly 0.3 units still counts as on target.
		return ( _distant <= 0.3f ? true : false );
	}
	
	public virtual void Next_Outline_Shell () {
		// Runs after complateCount has moved on, so it grows the next outline to 0.035 over 0.2 s
		// and then calls Enable_Touch on this object.
		iTween.ScaleTo( shell_Outline[complateCount].gameObject,
		               iTween.Hash(
			"x", 0.035f,
			"y", 0.035f,
			"z", 0.035f,
			"time", 0.2f,
			"delay", 0,
			"oncomplete", "Enable_Touch",
			"oncompletetarget", gameObject
			)
		               );
	}
	
	public virtual void Ending_Game () {
		// Stops the idle loop, then slides the UI panel 3 units down over 1.2 s after a 0.5 s
		// delay; the necklace appears only when that tween completes.
		CancelInvoke ("Play_Wait_Dialog");
		iTween.MoveBy( ui_Object.gameObject, 
		              iTween.Hash(
			"y", -3,
			"time", 1.2f,
			"delay", 0.5f,
			"oncomplete", "Enable_Shell_Necklace",
			"oncompletetarget", gameObject
			)
		              );
	}
	
	public virtual void Enable_Shell_Necklace () {
		// Plays the ending sound and switches on the necklace, its effect and the closing line
		// together.
		audio.PlayOneShot ( ending_Sound );
		shell_Necklace.SetActive (true);
		ending_Effect.SetActive (true);
		ending_Dialog.SetActive (true);
	}
}
