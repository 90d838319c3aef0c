/*
 * Drives a single draggable shell: mouse callbacks only record an event in gameSTATE, and the next
 * Update acts on it and drops back to eStandBy. Over its first two Updates it moves from eSetup to
 * eStart and then saves its base position, with y forced to -0.83, and its scale. Events are
 * ignored while the game is paused or once the color is "complate". The manager reads and sets the
 * color, sends gotoBackPosition after a failed drop and SizeUpAndDown as an idle hint.
 */
using UnityEngine;

[System.Serializable]
public class s208C1_Shell : MonoBehaviour {
	
	/// <summary>
	/// Each mouse callback overwrites this, so only the last event before the next Update is
	/// handled.
	/// </summary>
	private epS208C1_ObjectSTATE gameSTATE;
	
	//この個体の色
	public string myColor;
	//初期値座標
	private Vector3 myPosition;
	//初期値スケール
	private Vector3 myScale;

	//ドラッグ無効化
	private bool onSizeUp;
	
	//ドラッグ中時データを有効化
	public GameObject drag_SE;
	
	//タッチ音
	public GameObject touch_SE;

	public s208C1_Shell () {
		gameSTATE = epS208C1_ObjectSTATE.eSetup;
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
		case epS208C1_ObjectSTATE.eStandBy:
			break;
		case epS208C1_ObjectSTATE.eSetup:
			gameSTATE = epS208C1_ObjectSTATE.eStart;
			break;
			
		case epS208C1_ObjectSTATE.eStart:
			
			//初期値を保存する
			SaveBasePosition ();
			// Base values must be saved before any press, since SizeUp, SizeDown and
			// gotoBackPosition all use them.
			SaveBaseScale ();
			
			Set_onSizeUp (true);
			
			gameSTATE = epS208C1_ObjectSTATE.eStandBy;
			break;
			
		case epS208C1_ObjectSTATE.eMouseDown:
			
			//サイズアップ可能か
			if ( Get_onSizeUp () )
				SizeUp ();
			
			// The touch sound object is activated on every accepted press, even when size-up is
			// off.
			touch_SE.SetActive (true);

			gameSTATE = epS208C1_ObjectSTATE.eStandBy;
			break;
			
		case epS208C1_ObjectSTATE.eMouseUp:
			
			SizeDown ();
			Drag_Sound ( false );
			
			gameSTATE = epS208C1_ObjectSTATE.eStandBy;
			break;
			
		case epS208C1_ObjectSTATE.eMouseDrag:
			
			if ( Get_onSizeUp () )
				Drag_Sound ( true );
			
			gameSTATE = epS208C1_ObjectSTATE.eStandBy;
			break;
			
		}
	}


	public virtual void Set_eSetup () {
		gameSTATE = epS208C1_ObjectSTATE.eSetup;
	}
	
	//この個体の色を伝える
	public virtual string Get_Color () {
		return myColor.ToString ();
	}
	
	//この個体の色を変える
	public virtual void Set_Color ( string s ) {
		// A null argument throws on ToString.
		myColor = s.ToString ();
	}
	
	//初期座標代入
	public virtual void SaveBasePosition () {
		myPosition = gameObject.transform.position;
		// The stored y is the fixed value -0.83, not the current height, so a returning shell
		// lands on that line.
		myPosition.y = -0.83f;
	}
	
	//初期値代入
	public virtual void SaveBaseScale () {
		myScale = gameObject.transform.localScale;
	}
	
	//初期座標に戻す
	public virtual void gotoBackPosition () {
		// The collider is off during the 0.5 s return so the shell cannot be grabbed mid-flight;
		// Arrived_BasePosition turns it back on.
		gameObject.renderer.collider.enabled = false;
		
		iTween.MoveTo( gameObject, iTween.Hash("position", myPosition, "time", 0.5f, "delay", 0, "oncomplete", "Arrived_BasePosition", "oncompletetarget", gameObject) );
	}
	
	//初期座標に戻ってきたら
	public virtual void Arrived_BasePosition () {
		gameObject.renderer.collider.enabled = true;
	}
	
	public virtual void OnMouseDown () {
		
		//タイムスケールが0の時は戻る
		if( Time.timeScale == 0 || myColor == "complate" )
			return;
		
		gameSTATE = epS208C1_ObjectSTATE.eMouseDown;
	}
	
	public virtual void OnMouseUp () {
		
		//タイムスケールが0の時は戻る
		if( Time.timeScale == 0 || myColor == "complate" )
			return;
		
		gameSTATE = epS208C1_ObjectSTATE.eMouseUp;
	}
	
	public virtual void OnMouseDrag () {
		
		//タイムスケールが0の時は戻る
		if( Time.timeScale == 0 || myColor == "complate" )
			return;
		
		gameSTATE = epS208C1_ObjectSTATE.eMouseDrag;
	}
	
	//オブジェクトの大きさを大きくする
	public virtual void SizeUp () {

		// A time of 0 makes the 1.2x scale-up immediate; SizeDown restores the saved scale
		// directly.
		iTween.ScaleTo( gameObject, iTween.Hash("x", myScale.x * 1.2f, "y", myScale.y * 1.2f, "z", myScale.z * 1.2f, "time", 0, "delay", 0) );
	}
	
	//初期値の大きさに戻す
	public virtual void SizeDown () {
		gameObject.transform.localScale = myScale;
	}
	
	//大きくなったり小さくなったりする。待ち
	public virtual void SizeUpAndDown () {
		
		//補完
		if ( myColor != "complate" ) {
			// Two tweens, one up to 1.2x over 0.2 s and one back starting at 0.2 s, give a 0.4 s
			// pulse.
			iTween.ScaleTo( gameObject, iTween.Hash("x", myScale.x * 1.2f, "y", myScale.y * 1.2f, "z", myScale.z * 1.2f, "time", 0.2f, "delay", 0 ) );
			iTween.ScaleTo( gameObject, iTween.Hash("x", myScale.x, "y", myScale.y, "z", myScale.z, "time", 0.2f, "delay", 0.2f ) );
		}
	}
	
	public virtual void Drag_Sound ( bool b ) {
		drag_SE.SetActive ( b );
	}
	
	public virtual void Set_onSizeUp ( bool b ) {
		Debug.Log ("Set_onSizeUp = " + b);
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
		
		// True when the shell is more than 0.1 units from its saved base.
		return ( _temp <= 0.1f ? false : true );
	}
}
