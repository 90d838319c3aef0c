/*
 * Drives a draggable cake-game piece with the same event-to-state pattern as the shell: mouse
 * callbacks store an event, and the next Update acts on it and returns to eStandBy. The first
 * Update enables touch, and the second saves the base position, with y fixed at 9.155, saves the
 * scale and allows size-up. Press, release and drag effects run only while the touch flag is on.
 * gotoBackPosition tweens the piece home and Success_Action spawns its effect and deactivates it;
 * neither these nor the ID and type accessors are called within this class.
 */
using UnityEngine;

//画面外下部に浮くシェルのクラス

//2014.1.15 メールの通り、加工
//1.7ViewPanel
[System.Serializable]
public class s208_C2_CakeObject : MonoBehaviour {

	/// <summary>
	/// Each mouse callback overwrites this, so only the last event before the next Update is
	/// handled.
	/// </summary>
	private epS208C2_ObjectSTATE gameSTATE;
	
	//ゲーム管理側での識別データ
	public int myID;
	//この個体のタイプ
	public string myType;
	//ケーキに当たった時に出すエフェクト
	public GameObject myEffect;

	//ゲーム中移動させられるか
	private bool isTouch;

	//初期値座標
	private Vector3 myPosition;
	//初期値スケール
	private Vector3 myScale;

	//サイズアップ可能か
	private bool onSizeUp;

	//ドラッグ中時データを有効化
	public GameObject drag_SE;

	
	public s208_C2_CakeObject () {
		gameSTATE = epS208C2_ObjectSTATE.eSetup;
	}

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
		case epS208C2_ObjectSTATE.eStandBy:
			break;
		case epS208C2_ObjectSTATE.eSetup:
			
			// Touch is on from the first Update; Set_Touch(false) from outside suppresses all
			// press, release and drag effects.
			Set_Touch ( true );
			
			gameSTATE = epS208C2_ObjectSTATE.eStart;
			break;
			
		case epS208C2_ObjectSTATE.eStart:
			
			//初期値を保存する
			SaveBasePosition ();
			SaveBaseScale ();
			
			// Set after the base values are saved, so SizeUp never scales from an unsaved scale.
			Set_onSizeUp ( true );
			
			gameSTATE = epS208C2_ObjectSTATE.eStandBy;
			break;
			
		case epS208C2_ObjectSTATE.eMouseDown:
			
			//サイズアップ可能か
			if ( Get_onSizeUp () && Get_Touch () )
				SizeUp ();
			
			gameSTATE = epS208C2_ObjectSTATE.eStandBy;
			break;
			
		case epS208C2_ObjectSTATE.eMouseUp:

			// Release restores the scale and silences the drag sound only while touch is allowed.
			if ( Get_Touch () ) {
				SizeDown ();
				Drag_Sound ( false );
			}

			gameSTATE = epS208C2_ObjectSTATE.eStandBy;
			break;
			
		case epS208C2_ObjectSTATE.eMouseDrag:

			// Drag sound is switched on every frame the drag continues.
			if ( Get_onSizeUp () && Get_Touch () )
				Drag_Sound ( true );
			
			gameSTATE = epS208C2_ObjectSTATE.eStandBy;
			break;
			
		}
	}
	
	//ゲーム中にタッチ判定をオンにする関数
	public virtual void Set_Touch ( bool b ) {
		isTouch = b;
	}
	
	//ゲーム中にタッチできるかチェックするための関数
	public virtual bool Get_Touch () {
		return isTouch;
	}


	public virtual void Set_eSetup () {
		gameSTATE = epS208C2_ObjectSTATE.eSetup;
	}
	
	//ゲーム管理スクリプト上での識別データを伝えるための関数
	public virtual int Get_ID () {
		return myID;
	}
	
	//ゲーム管理側から識別データを伝えてもらうための関数
	public virtual void Set_ID ( int i ) {
		myID = i;
	}
	
	//初期化した時に見た目を変えるように一応タイプのデータを用意しておく
	public virtual string Get_Type () {
		return myType;
	}
	
	//読み込んだ時にタイプを変えることが出来るようにしておく。能力が必要ならオーバーライドする
	public virtual void Set_Type ( string s ) {
		// A null argument throws on ToString.
		myType = s.ToString ();
	}
	
	//初期座標代入
	public virtual void SaveBasePosition () {
		myPosition = gameObject.transform.position;
		// The stored y is the fixed value 9.155, so the piece always returns to that height.
		myPosition.y = 9.155f;
	}
	
	//初期値代入
	public virtual void SaveBaseScale () {
		myScale = gameObject.transform.localScale;
	}
	
	//初期座標に戻す
	public virtual void gotoBackPosition () {
		// Unlike the shell, the collider stays on during the 0.5 s return.
		iTween.MoveTo( gameObject, iTween.Hash("position", myPosition, "time", 0.5f, "delay", 0, "oncomplete", "Arrived_BasePosition", "oncompletetarget", gameObject) );
	}
	
	//初期座標に戻ってきたら
	public virtual void Arrived_BasePosition () {

	}

	public virtual void OnMouseDown () {
		
		//タイムスケールが0の時は戻る
		if( Time.timeScale == 0 )
			return;
		
		gameSTATE = epS208C2_ObjectSTATE.eMouseDown;
	}
	
	public virtual void OnMouseUp () {

		//タイムスケールが0の時は戻る
		if( Time.timeScale == 0 )
			return;
		
		gameSTATE = epS208C2_ObjectSTATE.eMouseUp;
	}
	
	public virtual void OnMouseDrag () {
		
		//タイムスケールが0の時は戻る
		if( Time.timeScale == 0 )
			return;
		
		gameSTATE = epS208C2_ObjectSTATE.eMouseDrag;
	}
	
	//オブジェクトの大きさを大きくする
	public virtual void SizeUp () {
		// A time of 0 makes the 1.2x scale-up immediate.
		iTween.ScaleTo( gameObject, iTween.Hash("x", myScale.x * 1.2f, "y", myScale.y * 1.2f, "z", myScale.z * 1.2f, "time", 0, "delay", 0) );
	}
	
	//初期値の大きさに戻す
	public virtual void SizeDown () {
		gameObject.transform.localScale = myScale;
	}
	
	//大きくなったり小さくなったりする。待ち
	public virtual void SizeUpAndDown () {
		// There is no completion check here, so the piece pulses in any state, up over 0.2 s and
		// back over the next 0.2 s.
		iTween.ScaleTo( gameObject, iTween.Hash("x", myScale.x * 1.2f, "y", myScale.y * 1.2f, "z", myScale.z * 1.2f, "time", 0.2f, "delay", 0 ) );
		iTween.ScaleTo( gameObject, iTween.Hash("x", myScale.x, "y", myScale.y, "z", myScale.z, "time", 0.2f, "delay", 0.2f ) );
	}
	
	public virtual void Drag_Sound ( bool b ) {
		drag_SE.SetActive ( b );
	}
	
	public virtual void Set_onSizeUp ( bool b ) {
		onSizeUp = b;
	}
	
	public virtual bool Get_onSizeUp () {
		return onSizeUp;
	}
	
	public virtual void Disable_onSizeUp () {
		onSizeUp = false;
	}
	
	//保存している座標とオブジェクトの現在座標が近いか
	public virtual bool BasePosition_IsDistant () {
		
		float _temp = Vector3.Distance ( myPosition, gameObject.transform.position );
		
		// True when the piece is more than 0.2 units from its saved base.
		return ( _temp <= 0.2f ? false : true );
	}
	
	//成功した時の処理（設置エフェクト出現とか）
	public virtual void Success_Action () {
		
		//ドラッグして置いたためドラッグ音を消しておく
		Drag_Sound ( false );
		
		// The effect spawns at the drop point with the prefab's own rotation; deactivating the
		// piece afterwards also stops its Update.
		GameObject clone = Instantiate(myEffect, gameObject.transform.position, myEffect.gameObject.transform.rotation);
		clone.SetActive ( true );
		
		gameObject.SetActive ( false );
	}

}
