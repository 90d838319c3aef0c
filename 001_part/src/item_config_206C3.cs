/*
 * Holds the owner name the drag controller checks, and animates the item on messages: SizeUp and
 * SizeDown while dragged, Goto_Back to its Start position, Get_Success hides it, OnActiveItem
 * shows active_item.
 */
using UnityEngine;
using System;

[System.Serializable]
public class item_config_206C3 : MonoBehaviour
{
    public string owner;
    public GameObject active_item;

    private Vector3 base_position;
    private Vector3 base_size;
    
    
    // Use this for initialization
    public void Start ()
    {
        base_position = transform.position;
        base_size = transform.localScale;
    }

	public void Update(){
	}
	
	public void Goto_Back ()
	{
        // The collider stays off during the 0.5 s return, so the item can't be picked again until
        // MoveComplete.
        renderer.collider.enabled = false;
        iTween.MoveTo(gameObject, iTween.Hash("position", base_position, "time", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "MoveComplete", "oncompletetarget", gameObject));        
	}

    public void MoveComplete()
    {
        renderer.collider.enabled = true;
    }

    public void OnActiveItem()
    {
        active_item.SetActive(true);
    }
	
	public void SizeUp ()
	{
        iTween.ScaleBy(gameObject, iTween.Hash("x", 1.3f, "y", 1.3f, "z", 1.3f, "time", 0.25f, "easeType", iTween.EaseType.linear));        
	}
	
	public void SizeDown ()
	{
        // Returns to the scale saved in Start, whatever SizeUp calls came before.
        iTween.ScaleTo(gameObject, iTween.Hash("x", base_size.x, "y", base_size.y, "z", base_size.z, "time", 0.25f, "easeType", iTween.EaseType.linear));
	}
	
	public void Get_Success ()
	{
		gameObject.SetActive(false);
	}    
}
