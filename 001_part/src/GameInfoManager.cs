/*
 * A lazily created, process-wide singleton that holds the guide-action count; QuitGamePlay drops
 * the instance, so the next GetInstance call starts a new one at zero.
 */
using UnityEngine;

[System.Serializable]
public class GameInfoManager {
	[System.NonSerialized]
	private static GameInfoManager instance;
	
	private int count_guide_action;
	
	
	private GameInfoManager (){
		count_guide_action = 0;
	}

	static GameInfoManager (){
	}

	public static GameInfoManager GetInstance (){
		if (instance==null){
			instance = new GameInfoManager();
		}
		return instance;
	}

	public virtual int GetGuideActionCount (){
		return count_guide_action;
	}

	public virtual void SetGuideActionCount ( int value_Count  ){
		count_guide_action = value_Count;
	}

	public virtual void QuitGamePlay (){
		instance = null;
	}
}
