using UnityEngine;

[System.Serializable]
public class QuestionManager_lv1_Review_4th_C3 : MonoBehaviour {
	
	
	public Transform[]	azzleBox; // 바람개비
				
	/// <summary>
	/// Each value is an alphabet index passed to ShowAlphabet. NextQuestion uses one per call, so
	/// eight entries cover eight questions.
	/// </summary>
	public UnityScript.Lang.Array correctAnswer = new UnityScript.Lang.Array(3, 8, 12, 15, 17, 21, 23, 25); // 정답 알파벳
	
	public int		QUESTIONCOUNT = 3;		// 화면에 생성할 바람개비 수
	public int[]	questionArray;
	
	
	public int		ALPHABETCOUNT = 26;		// 바람개비에 배정 할 알파벳 수
	public int[]	alphabetArray;
	
	
	
	private int		iter; // 정답 알파벳 배열 참조 변수
	
	/// <summary>
	/// Arrays are sized from the field initializers. Shuffle reallocates them, so counts changed
	/// later still apply.
	/// </summary>
	public QuestionManager_lv1_Review_4th_C3() {
		questionArray = new int[QUESTIONCOUNT];
		alphabetArray = new int[ALPHABETCOUNT];
	}
	
	//============= Game Procession =============
	public void Start() {
		
	}
	
	public void Update() {
	}
	
	
	
	// ============== Action Functions ==============
	public void NextQuestion() {	// 다음 문제 만들기
		
		// After the shuffle, the box at questionArray[0] is random and always gets the correct
		// letter.
		ActionShuffle(); // 랜덤하게 배열을 셔플 시키기
		
		// 무조건 1번은 답을 만족 시킴
		azzleBox[questionArray[0]].SendMessage("ShowAlphabet", correctAnswer[iter]);
		azzleBox[questionArray[0]].SendMessage("SetIsCorrectAnswer", true);
		
			
		// 정답을 제외한 나머지는 알파벳 배열에 있는 형태로
		int f = 1; // 현재 출력할 말판
		int i = 0; // 알파벳 리스트
		
		while(f < QUESTIONCOUNT) {
			
			// correctAnswer holds boxed ints, hence object.Equals. Example: correct 3 and
			// alphabetArray [3, 7, 1, …] skips 3 and shows 7, then 1.
			if(!object.Equals(correctAnswer[iter], alphabetArray[i])) { // 만약 출력할 알파벳이 정답과 같지 않은 경우
				
					int  TMP_INT2; // (Boo) 임시 변수
					azzleBox[questionArray[TMP_INT2 = f++]].SendMessage("ShowAlphabet", alphabetArray[i++]);
				
			} else { // 만약 같을경우 다음 알파벳을 확인
				
				i++;
				
			}
			
		}  
		
		iter++; // 다음 정답 알파벳 출력
		
	}
	
	
	public void ActionShuffle() { // 배열을 랜덤하게 섞기
		
		questionArray 	= Shuffle(QUESTIONCOUNT);
		alphabetArray 	= Shuffle(ALPHABETCOUNT);
				
	}
	
	/// <summary>
	/// Returns a random permutation of 0..size-1. Random.Range with ints excludes the maximum, so r
	/// is in 0..i. Example for size 3: [2, 0, 1].
	/// </summary>
	public int[] Shuffle(int size) {
		
		int[] n = new int[size];
		
		int i;
		int r;
		int t;
		
		for(i = 0; i < size; i++) {
			n[i] = i;	
		}
		
		for(i = 0; i < n.Length; i++) {
			r 		= Random.Range(0, i + 1);
			t 		= n[r];
			n[r] 	= n[i];
			n[i] 	= t;
		}
		
		return n;
		
	}
	
	
	// ============== Ending ==============
	public void Main() {
	}
}
