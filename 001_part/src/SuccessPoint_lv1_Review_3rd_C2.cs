using System;
using UnityEngine;

/// <summary>
/// Goal of a lv1_Review_3rd_C2 piece: when its piece arrives, the success object shows and the guide hides.
/// </summary>
[Serializable]
public class SuccessPoint_lv1_Review_3rd_C2 : MonoBehaviour
{
	public GameObject successObject;

	public GameObject guideObject;

	public virtual void SetEnableSuccessObject()
	{
		successObject.SetActive(true);
	}

	public virtual void SetDisableGuideObject()
	{
		guideObject.SetActive(false);
	}
}
