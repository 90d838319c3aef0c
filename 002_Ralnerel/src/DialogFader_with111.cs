using UnityEngine;

/// <summary>
/// A dialog of the with111 quiz, faded by the question manager: FadeIn raises its alpha (its children's
/// too) to show it, FadeOut lowers it to hide it, ReSetAlpha makes it clear at once. It stays active and
/// is hidden by being clear, since an inactive object gets no message.
/// </summary>
public class DialogFader_with111 : MonoBehaviour {
	void FadeIn()
	{
		iTween.FadeTo(gameObject, 1f, 0.5f);
	}
	void FadeOut()
	{
		iTween.FadeTo(gameObject, 0f, 0.5f);
	}
	void ReSetAlpha()
	{
		iTween.FadeTo(gameObject, 0f, 0f);
	}
}
