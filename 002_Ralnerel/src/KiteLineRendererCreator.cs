/*
 * Draws a three-point line from startTransform through middleTransform to endTransform and
 * refreshes it every frame so it follows the three transforms. Start adds and sets up a
 * LineRenderer, and Update writes positions only after that, once bActionStart is set.
 */
using UnityEngine;

public class KiteLineRendererCreator : MonoBehaviour {

    public Transform startTransform;
    public Transform middleTransform;
    public Transform endTransform;

    int lengthOfLine = 3;

    LineRenderer linerenderer;
    public Material lineMaterial;

    float xInterval;
    float yInterval;
    float zInterval;

    Vector3 center;
    Vector3 theArc;

    bool bActionStart;


	void Start () 
    {
        ActionStart();
	}
	
	void Update () 
    {
        if(!bActionStart)
            return;

        // Splits the start-to-end distance into lengthOfLine - 1 equal steps, here 2; e.g. start x
        // 0 and end x 4 give xInterval 2.
        xInterval = (endTransform.position.x - startTransform.position.x) / (lengthOfLine - 1);
        yInterval = (endTransform.position.y - startTransform.position.y) / (lengthOfLine - 1);
        zInterval = (endTransform.position.z - startTransform.position.z) / (lengthOfLine - 1);

        float yDiff = startTransform.position.y - endTransform.position.y;        

        linerenderer.SetPosition(0, startTransform.position);
        linerenderer.SetPosition(1, middleTransform.position);
        linerenderer.SetPosition(2, endTransform.position);
	}
    
   void ActionStart()
    {
        linerenderer = gameObject.AddComponent<LineRenderer>();
        linerenderer.SetWidth(0.01f, 0.01f);
        // The vertex count of lengthOfLine, 3, matches the three positions Update writes.
        linerenderer.SetVertexCount(lengthOfLine);
        gameObject.renderer.material = lineMaterial;

        bActionStart = true;
    }
}
