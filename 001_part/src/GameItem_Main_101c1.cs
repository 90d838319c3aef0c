/*
 * Coordinates a set of check items for one mini-game step and reports the outcome to the manager
 * tagged MiniGameMgr. SuccessStep picks one of three modes. Multi-answer mode counts successes
 * until every check item is done, select mode finishes on the first success, and the default mode
 * advances a counter and finishes the step. Finishing sets bSuccessStep, disables the items and
 * calls CheckEndAction, and each success may also broadcast ActionStart to the matching success
 * interaction.
 */
using UnityEngine;

[System.Serializable]
public class GameItem_Main_101c1 : CbGameItemBase {
    public CbMiniGameMgr miniGameMgr;
    public GameObject conditionActionItem;

    public override void Awake() {
        var obj_MiniGameMgr = GameObject.FindWithTag("MiniGameMgr");
        if (obj_MiniGameMgr != null)
            this.miniGameMgr = (CbMiniGameMgr)obj_MiniGameMgr.GetComponent("CbMiniGameMgr");

        CurrentCount = 0;
        bProcessNextStep = false;
        EnableItems(false);
        // The step starts immediately through StartAction, after the items have been disabled.
        StartAction();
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

    public override void SuccessStep(int index_checkitem) {
        Debug.Log("GameItem SuccessStep index_checkitem "+ index_checkitem);
        bProcessNextStep = true;
        // bMultiAnswerMode is checked before bSelectMode, so when both are set the multi-answer
        // behaviour wins.
        if (bMultiAnswerMode)
        {
            CurrentCount++;
            Debug.Log("GameItem SuccessStep CurrentCount " + CurrentCount);
            Debug.Log("GameItem SuccessStep checkItems.Count "+ checkItems.Count);
            if (success_InteractionItems != null && success_InteractionItems.Count != 0) {
                // Here index_checkitem is a 0-based index into success_InteractionItems. An index
                // past the end simply fires nothing.
                if(index_checkitem < success_InteractionItems.Count)
                {
                    Debug.Log("GameItem success_InteractionItems " + index_checkitem);
                    success_InteractionItems[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
                }
            }

            // All answers found: with three check items, the third success makes CurrentCount 3
            // and ends the step.
            if (checkItems.Count == CurrentCount)
            {
                bSuccessStep = true;
                EnableItems(false);
                CheckEndAction();
            }
            else {
                // Between answers, conditionActionItem receives ActionStart, so it must be
                // assigned in this mode.
                conditionActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);

                // Counts the check items whose object is already inactive, giving a second way to
                // end the step.
                int tempcount   = 0;
                GameObject item = null;
                foreach (GameObject obj in checkItems)
                {
                    item = obj;

                    if (item.active == false)
                        tempcount++;
                }

                Debug.Log("GameItem SuccessStep tempcount " + tempcount);

                // The step also ends when all but one check item is inactive. With four items,
                // three inactive ends it even if CurrentCount is only 2.
                if (checkItems.Count - 1 == tempcount)
                {
                    Debug.Log("GameItem SuccessStep CheckEndAction ");
                    bSuccessStep = true;
                    EnableItems(false);
                    CheckEndAction();
                }
            }
        }
        else if (bSelectMode)
        {
            if (success_InteractionItems != null && success_InteractionItems.Count != 0) {
                if (index_checkitem < success_InteractionItems.Count) {
                    Debug.Log("GameItem success_InteractionItems " + index_checkitem);
                    success_InteractionItems[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
                }
            }

            bSuccessStep = true;
            EnableItems(false);
            CheckEndAction();
        }
        else {
            // In the default mode the counter picks the success interaction 1-based: the first
            // success fires entry 0 and the second fires entry 1. CurrentCount is cleared only by
            // ResetData, and a count beyond the list fires nothing.
            CurrentCount++;
            if (success_InteractionItems != null && success_InteractionItems.Count != 0)
            {
                if (CurrentCount <= success_InteractionItems.Count)
                {
                    Debug.Log("success_InteractionItems ActionStart " + gameObject);
                    success_InteractionItems[CurrentCount - 1].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
                }
            }

            bSuccessStep = true;
            EnableItems(false);
            CheckEndAction();
        }
    }
    public override void FailStep(int index_checkitem) {
        Debug.Log("GameItem FailStep "+ gameObject);
        Debug.Log("CurrentCount " + CurrentCount);
        Debug.Log("fail_InteractionItems.Count " + fail_InteractionItems.Count);
        Debug.Log("GameItem fail_InteractionItems " + index_checkitem);
        // The fail interaction is chosen 1-based, so index 1 fires the first entry, while
        // SuccessStep uses its index 0-based.
        fail_InteractionItems[index_checkitem - 1].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        bFailStep = true;
    }
    public override void ResetData() {
        Debug.Log("GameItem ResetData " + gameObject);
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
                // index advances only for non-null check items, giving the remaining items
                // consecutive indexes starting at 0.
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
