using UnityEngine;

/// <summary>
/// Base of the platform's popups. The popup manager shows a popup with ShowView and then fills it with
/// ResetView; RefreshView redraws it from the data it holds; CloseView hides it.
/// </summary>
public class PopupUIView : MonoBehaviour
{
    public virtual void ShowView()
    {
        gameObject.SetActive(true);
    }

    public virtual void CloseView()
    {
        gameObject.SetActive(false);
    }

    public virtual void RefreshView()
    {
    }

    public virtual void ResetView()
    {
    }
}
