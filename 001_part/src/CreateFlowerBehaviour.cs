/*
 * Spawns a random flower prefab at startPoint on a random timer, raises it by a random height, and
 * adds a grass prefab whose size depends on that height. StartCreateFlower schedules the first
 * CreateFlower through Invoke. Each CreateFlower then schedules the next one, so spawning repeats
 * until StopCreateFlower cancels the pending call. Every spawned flower and grass is tagged "UFO"
 * and sent "moveOn". DestroyFlowerAll sends "moveOff" to every "UFO"-tagged object, which halts
 * them without destroying them.
 */
using UnityEngine;

/*
	
	자동으로 꽃 생성
	
*/

[System.Serializable]
public class CreateFlowerBehaviour : MonoBehaviour {
	
	public Transform startPoint;
	public Transform endPoint;
	
	public GameObject[] flower;
	
	public GameObject bigGrass;
	public GameObject[] normalGrass;
	public GameObject smallGrass;
	
	
	
	/// <summary>
	/// The delay between spawns is drawn from this range in seconds by SetCreateTimer.
	/// </summary>
	float minTime = 1.5f;
	float maxTime = 3f;
	
	/// <summary>
	/// The range for each flower's upward offset; CreateGrass splits it 0.3 in from each end to
	/// choose the grass size.
	/// </summary>
	float minY = 0f;
	float maxY = 0.9f;
	
	float _MOVESPEED = 7;

	public virtual void CreateFlower (){
		
		GameObject createFlower = Instantiate(flower[Random.Range(0, flower.Length)],
        new Vector3(startPoint.position.x, startPoint.position.y, startPoint.position.z),
        Quaternion.Euler(new Vector3(270, 0, 0)));
		
		
		float yPoint = Random.Range(minY ,maxY);
		
		Vector3 flowerPosition = createFlower.transform.position;
		flowerPosition.y = createFlower.transform.position.y + yPoint;
		createFlower.transform.position = flowerPosition;
		
		createFlower.tag = "UFO";
		
		CreateGrass(yPoint);
		
		createFlower.gameObject.SendMessage("moveOn");
		
		SetCreateTimer();
	}
	
	public virtual void CreateGrass ( float yPoint){
		
		GameObject grass = null;
		// With minY 0 and maxY 0.9, yPoint 0.6 or more gives big grass, 0.45 gives normal grass,
		// and 0.3 or less falls through to small grass.
		if(yPoint >= maxY - 0.3f) {
		//Big
		
			grass = Instantiate(bigGrass,
            new Vector3(startPoint.position.x, startPoint.position.y + 0.8f,
            startPoint.position.z - 0.02f)
            , Quaternion.Euler(new Vector3(270, 180, 0)));
		 
		}else if(yPoint > minY+0.3f && yPoint < maxY - 0.3f) {
		//Deafult -- (normalGrass[0]) with another fungus
		
			var randomPoisoning = Random.Range(0 , normalGrass.Length);


			grass = Instantiate(normalGrass[randomPoisoning],
            new Vector3(startPoint.position.x, startPoint.position.y + 0.8f,
            startPoint.position.z - 0.02f)
            , Quaternion.Euler(new Vector3(270, 180, 0)));
			
			//let poisoning mushroom at an interval 
			if(randomPoisoning == 0)
			{
				// Writes 0 into the quaternion's raw x component, not an Euler angle, so only
				// instances of normalGrass[0] get this changed orientation.
				var float_OnRotationX = 0;
				Quaternion grassRotation = grass.transform.rotation;
				grassRotation.x = float_OnRotationX;
				grass.transform.rotation = grassRotation;
			}
			
		}else{
		//Small
		
			grass = Instantiate(smallGrass,
            new Vector3(startPoint.position.x, startPoint.position.y + 0.8f,
            startPoint.position.z - 0.02f)
            , Quaternion.Euler(new Vector3(270, 180, 0)));
		
		}
		
		// The tag lets DestroyFlowerAll find grass together with flowers.
		grass.tag = "UFO";
		grass.gameObject.SendMessage("moveOn");
		
	}
	
	public virtual void StartCreateFlower (){
		SetCreateTimer();
	}
	
	public virtual void StopCreateFlower (){
		// Cancels only the pending spawn; objects already spawned keep moving.
		if(IsInvoking("CreateFlower")) CancelInvoke("CreateFlower");
	}
	
	public virtual void SetCreateTimer (){
	
	// For example, a draw of 2.2 runs CreateFlower 2.2 seconds from now, and that call schedules
	// the next one.
	float _CreateTime = Random.Range(minTime , maxTime);
		
		Invoke("CreateFlower",  _CreateTime);
	}
	
	public virtual void DestroyFlowerAll (){
		
		// This local array shadows the flower prefab field and holds every tagged object, grass
		// included.
		GameObject[] flower = GameObject.FindGameObjectsWithTag("UFO");
		
		for(var ui= 0; ui< flower.Length; ui++)
		{
			flower[ui].gameObject.SendMessage("moveOff");
		
		}
	
	}
}
