using UnityEngine;

[System.Serializable]
public class ep207C1_Move_UV_Texture : MonoBehaviour
{
    public float scrollSpeed = 0.5f;
    public bool bGameEnd;
    
    // Use this for initialization
    public void Start()
    {
    }
    
    // Update is called once per frame
    public void Update()
    {
        if (bGameEnd)
            return;

        // The offset grows from scene start time, so it keeps going without wrapping and does not
        // reset when scrolling starts.
        float offset = Time.time * scrollSpeed;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }

    public void Stop()
    {
        bGameEnd = true;
    }
}
