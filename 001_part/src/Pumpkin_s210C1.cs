using UnityEngine;

/// <summary>
/// One pumpkin of the s210C1 quiz. CameController_s210C1 marks the pumpkin its question names with
/// SetRightAnswer and reads it back with GetRightAnswer when the pumpkin is clicked. While input is
/// on, the pumpkins glow (StartEffect, EndEffect); a pumpkin picked wrongly (NaverPlayEffect) stops
/// glowing for good.
/// </summary>
[System.Serializable]
public class Pumpkin_s210C1 : MonoBehaviour
{
	public GameObject effect;

	private bool isRightAnswer;
	private bool isNaverPlayEffect;

	public virtual bool GetRightAnswer()	{ return isRightAnswer; }

	public virtual void SetRightAnswer()	{ isRightAnswer = true; }

	public virtual void NaverPlayEffect()
	{
		isNaverPlayEffect = true;
		EndEffect();
	}

	public virtual void StartEffect()
	{
		if (effect != null && !isNaverPlayEffect) effect.SetActive(true);
	}

	public virtual void EndEffect()
	{
		if (effect != null) effect.SetActive(false);
	}
}
