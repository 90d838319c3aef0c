using UnityEngine;

/// <summary>
/// A popup button that can be switched off: disabled, it looks dimmed (objDisabled) and takes no tap.
/// </summary>
public class ButtonComponent : MonoBehaviour
{
    public GameObject objDisabled;

    public void ButtonEnable()
    {
        collider.enabled = true;
        objDisabled.SetActive(false);
    }

    public void ButtonDisable()
    {
        collider.enabled = false;
        objDisabled.SetActive(true);
    }
}
