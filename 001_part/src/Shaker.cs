/*
 * Rocks each object in shakeObject back and forth around one axis once ActionStart runs, with
 * TimeCheck stepping the motion every speed seconds; ActionStop halts it and restores the recorded
 * start angles.
 */
using UnityEngine;
using System.Collections;

public class Shaker : MonoBehaviour
{
	//	Shake axis Type

	public GameObject[] shakeObject = null;
	public float speed = 0.5f;
	public float rotation = 0;
	public float delayTime = 1.0f;
	public int shakeCount = 10;
	public bool bLoop = false;
	public string shakeRotationAxis = "z";
	bool bStartAction = true;
	bool bEndAction = false;
	bool bShaking = false;

	int count = 0;
	Vector3[] originRotate = null;
	
	void Start () 
	{	
		// Each shake takes two steps, so a shakeCount of 10 gives 20 steps.
		shakeCount *= 2;
	
		originRotate = new Vector3[shakeObject.Length];
		
		for(int i=0; i<shakeObject.Length; i++)
			originRotate[i] = shakeObject[i].transform.eulerAngles;
	}
	
	void UpdateMotion()
	{
		for(int i=0; i<shakeObject.Length; i++)
		{
			switch(shakeRotationAxis)
			{
				case "x":
					// The first step turns by -rotation, and later steps alternate between +2 and
					// -2 times rotation, so the object swings between -rotation and +rotation.
					if( count==0)
							shakeObject[i].transform.Rotate(-rotation , 0 , 0); // 좌
					else if(count%2==0)
							shakeObject[i].transform.Rotate(-rotation*2 , 0 , 0); // 좌
					else 	shakeObject[i].transform.Rotate(rotation*2 , 0 , 0); // 우
								
					// Even counts leave the object at -rotation, so on the last step this extra
					// turn puts it back at its start.
					if(bLoop==false && shakeCount<=count)	
						shakeObject[i].transform.Rotate(rotation , 0 , 0);
						
					break;
					
				case "y":
			
					if( count==0)
							shakeObject[i].transform.Rotate( 0 , -rotation, 0); // 좌
					else if(count%2==0)
							shakeObject[i].transform.Rotate( 0 , -rotation*2, 0); // 좌
					else 	shakeObject[i].transform.Rotate( 0 , rotation*2, 0); // 우
			
						if(bLoop==false && shakeCount<=count)	
						shakeObject[i].transform.Rotate(0, rotation, 0);
					break;
					
				case "z":
						if( count==0)
							shakeObject[i].transform.Rotate(0 , 0 , -rotation); // 좌
						else if(count%2==0)
							shakeObject[i].transform.Rotate(0 , 0 , -rotation*2); // 좌
						else 	shakeObject[i].transform.Rotate(0 , 0, rotation*2); // 우
						
						if(bLoop==false && shakeCount<=count)	
						shakeObject[i].transform.Rotate(0,0, rotation);
						break;
			}
		}
		
		// Finishing resets count to 0 after the increment below and makes TimeCheck leave its
		// loop.
		if(bLoop==false && shakeCount<=count)
		{
			count = -1;
			bEndAction = true;
			bShaking = false;
		}

		count++;
	
	}

	IEnumerator ActionStart()
	{
		// A second ActionStart during a shake is ignored.
		if(bShaking == true)
			yield break;

		bShaking = true;
		yield return new WaitForSeconds(delayTime);

		bStartAction = true;
		bEndAction = false;
		count = 0;

		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}

	void ActionStop()
	{
       bStartAction = false;
       bEndAction = true;
       bShaking = false;
    
       StopCoroutine("TimeCheck");
      
	   for(int i=0;i<shakeObject.Length;i++)
	   		shakeObject[i].transform.eulerAngles = originRotate[i]; 
	}

	IEnumerator TimeCheck()
	{
		while(true)
		{
			if(bStartAction)
			{
				// With a delayTime of 1, the first step comes 2 seconds after ActionStart because
				// ActionStart also waits, and each later step follows after speed seconds plus one
				// frame.
				yield return new WaitForSeconds(delayTime);
				bStartAction = false;
			}
            else
            {
                yield return new WaitForSeconds(speed);
              	UpdateMotion();
            }
              
              if(true == bEndAction)
              		break;
              
               yield return null;

        }
	}

}
