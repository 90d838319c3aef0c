/*
 * Shows dialog objects by activating them. Start, clear and ready count each have one entry. Guide
 * and count entries are picked by an index passed as a string. Success, fail and hint entries are
 * picked at random. Nothing here deactivates them again.
 */
using UnityEngine;

public class EP213_C2_DialogManager : MonoBehaviour {
	
	// CS : CleanningSubject
	public GameObject[] CS_Guide;				// 게임 설명
	public GameObject CS_GameStart;				// 게임 시작
	public GameObject[] CS_Success;				// 성공
	public GameObject[] CS_Fail;				// 실패
	public GameObject[] CS_Hints;				// 힌트
	public GameObject CS_Clear;					// 게임 성공
	public GameObject CS_ReadyCount;			// 준비 카운트
	public GameObject[] CS_Count;				// 카운트
	
	void Start () {
		
	}
	 
	// 게임 설명 출력
	public void Play_CS_Guide(string strIndex)
	{
		// strIndex must parse as an integer. An index at or past the array length is ignored; with
		// three entries, "2" activates the third.
		if(CS_Guide.Length > 0 
		   && int.Parse(strIndex) < CS_Guide.Length)
			CS_Guide[int.Parse(strIndex)].SetActive(true);
	}

	// 게임 시작
	public void Play_CS_GameStart()
	{
		if(CS_GameStart != null)
		{
			CS_GameStart.SetActive(true);
		}
	}

	// 성공
	public void Play_CS_Success()
	{
		if(CS_Success.Length > 0)
		{
			// Random.Range with int bounds excludes the maximum, so three entries yield 0, 1 or 2.
			int teRandom = Random.Range(0, CS_Success.Length);
			CS_Success[teRandom].SetActive(true);
		}
	}
	
	// 실패
	public void Play_CS_Fail()
	{
		if(CS_Fail.Length > 0)
		{
			int teRandom = Random.Range(0, CS_Fail.Length);
			CS_Fail[teRandom].SetActive(true);
		}
	}
	
	// 힌트
	public void Play_CS_Hints()
	{
		if(CS_Hints.Length > 0)
		{
			int teRandom = Random.Range(0, CS_Hints.Length);
			CS_Hints[teRandom].SetActive(true);
		}
	}
	
	// 클리어
	public void Play_CS_Clear()
	{
		if(CS_Clear != null)
		{
			CS_Clear.SetActive(true);
		}
	}
	
	// 준비 카운트
	public void Play_CS_ReadyCount()
	{
		if(CS_ReadyCount != null)
		{
			CS_ReadyCount.SetActive(true);
		}
	}

	// 카운트
	public void Play_CS_Count(string strIndex)
	{
		if(CS_Count.Length > 0
		   && int.Parse(strIndex) < CS_Count.Length)
			CS_Count[int.Parse(strIndex)].SetActive(true);
	}
}
