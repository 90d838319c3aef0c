/*
 * Makes ScaleObj pulse with an endless ping-pong scale tween to ScaleRate times its Start scale,
 * and brings it back to that scale.
 */
using UnityEngine;

public class EP213_C2_FoodGrounds : MonoBehaviour {

	public GameObject ScaleObj;			// 사이즈 조절 대상체
	public Vector3 DefaultScale = Vector3.one;
	public float ScaleRate = 1.2f;
	public float MinScaleTime = 0.5f;
	public float MaxScaleTime = 1f;
	public string ScaleEaseType = "easeInQuad";
	void Start () {
		DefaultScale = ScaleObj.transform.localScale;
	}
	 
	// Update is called once per frame
	void Update () {
		
	}

	// 커졌다 작아졌다 하기
	public void StartScale()
	{
		iTween.Stop(ScaleObj);
		// Each call picks a new duration between MinScaleTime and MaxScaleTime, so several grounds
		// pulse out of step.
		float RandomTime = Random.Range(MinScaleTime, MaxScaleTime);
		iTween.ScaleTo(ScaleObj, iTween.Hash("scale", DefaultScale * ScaleRate, "time", RandomTime, "easetype", ScaleEaseType, "looptype", iTween.LoopType.pingPong));
	}
	
	// 원래 크기로 돌아오기
	public void StopScale()
	{
		iTween.Stop(ScaleObj);
		iTween.ScaleTo(ScaleObj, iTween.Hash("scale", DefaultScale, "time", MinScaleTime, "easetype", ScaleEaseType));
	}
}
