/*
 * Bobs the object along one axis: if startAnimation is set, Start calls SetAnimation, which begins
 * an endless iTween ping-pong move of dis units taking speed seconds each way.
 */
using UnityEngine;

[System.Serializable]
public class Effect_UpDown : MonoBehaviour 
{ 
	public bool
		startAnimation=true;		// Auto Start on/off
	public float 
		speed=0.5f,							//Speed of the Animation
		dis=0.2f;								//Height
	public downAxis 
		myDownAxis=downAxis.y;			//select the down axis
	
	public void Start () 
	{
		if(startAnimation)	SetAnimation();	//activate the animation.
	}
	
	public void Update () 
	{
	}
	
	
	public void SetAnimation()
	{
		// Flipping the sign makes the first leg go in the negative direction, so a dis of 0.2
		// moves -0.2. Each further call flips it again.
		dis*=-1;
		switch (myDownAxis)
		{
			case downAxis.x:
				iTween.MoveBy(gameObject, iTween.Hash("x",dis,"easeType", iTween.EaseType.linear, "loopType","pingPong","delay",0f,"time",speed));
				break;
			case downAxis.y:
				iTween.MoveBy(gameObject, iTween.Hash("y",dis,"easeType", iTween.EaseType.linear, "loopType","pingPong","delay",0f,"time",speed));
				break;
			case downAxis.z:
				iTween.MoveBy(gameObject, iTween.Hash("z",dis,"easeType", iTween.EaseType.linear, "loopType","pingPong","delay",0f,"time",speed));
				break;
		}	
	}
}
