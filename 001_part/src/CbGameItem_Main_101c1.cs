/*
 * Drives one mini-game item. On wake it finds the manager tagged MiniGameMgr, resets its count,
 * disables its items and starts a timing coroutine by name. Success and failure results are
 * forwarded to that manager. ResetData re-arms the check items and drag items through SendMessage,
 * so each learns its owning game item and each check item learns its position in the list.
 */
using UnityEngine;

[System.Serializable]
public class CbGameItem_Main_101c1 : CbGameItemBase {
    public CbMiniGameMgr miniGameMgr;

    public override void Awake() {
        var obj_MiniGameMgr = GameObject.FindWithTag("MiniGameMgr");
        if (obj_MiniGameMgr != null)
            this.miniGameMgr = (CbMiniGameMgr)obj_MiniGameMgr.GetComponent("CbMiniGameMgr");

        CurrentCount = 0;
        bProcessNextStep = false;
        EnableItems(false);
        StartCoroutine("TimeCheck_GameItem");
    }
    public override void SendSuccessStep() {
        base.SendSuccessStep();
        if (this.miniGameMgr != null) {
            Debug.Log("GameItem Success " + gameObject);
            this.miniGameMgr.SuccessMiniGameItem();
        }
    }
    public override void SendFailStep() {
        base.SendFailStep();
        if (this.miniGameMgr != null) {
            Debug.Log("GameItem Fail " + gameObject);
            this.miniGameMgr.FailMiniGameItem();
        }
    }

    public override void FailStep(int index_checkitem) {
        Debug.Log("GameItem FailStep "+ gameObject);
        Debug.Log("CurrentCount " + CurrentCount + ", index_checkItem : " + index_checkitem);
        Debug.Log("fail_InteractionItems.Count " + fail_InteractionItems.Count);
        if (fail_InteractionItems != null && fail_InteractionItems.Count != 0)
        {
            // index_checkitem is treated as 1-based here, so a check item index of 1 triggers the
            // first fail interaction and hides the first wrong check item.
            fail_InteractionItems[index_checkitem - 1].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
            wrongCheckItems[index_checkitem - 1].SetActive(false);
        }
        bFailStep = true;
    }
    public override void ResetData() {
        CurrentCount = 0;
        GameObject item = null;

        int index = 0;
        foreach (GameObject obj in checkItems)
        {
            item = obj;
            if (item != null)
            {
                item.SetActive(true);
                item.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
                // index counts only non-null entries, so a null slot in checkItems leaves no gap
                // and the items after it still get consecutive indexes.
                item.SendMessage("SetIndex", index, SendMessageOptions.DontRequireReceiver);
                item.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
                index++;
            }
        }
        foreach (GameObject obj in dragItems)
        {
            item = obj;
            if (item != null)
            {
                item.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
                item.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
            }
        }
        foreach (GameObject obj in success_InteractionItems) {
            item = obj;

            if (item != null)
            {
                item.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
