/*
 * On start, moves the stage to a random x between min_X_pos and max_X_pos, then places each train
 * on its own slot from random_pos using a shuffled index list, and tells each train to save its
 * base position and size.
 */
using UnityEngine;

public class Create_Stage_208C1 : MonoBehaviour {

	public float min_X_pos;
	public float max_X_pos;

	public GameObject[] random_pos;
	public GameObject[] train;

	// Use this for initialization
	void Start () {
		float rand = Random.Range(min_X_pos, max_X_pos);
		Vector3 tempPos = this.transform.position;
		tempPos.x = rand;
		this.transform.position = tempPos;

		this.RandomPosition();
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void RandomPosition(){
		int[] rndpos = new int[random_pos.Length];
		rndpos = this.Shuffle(random_pos.Length);

		for(int k=0 ; k<random_pos.Length ; k++){
			train[k].gameObject.transform.position = random_pos[rndpos[k]].gameObject.transform.position;
			train[k].SendMessage("save_basePosition_and_size");
		}
	}

	public int[] Shuffle(int size){
		int[] array = new int[size];
		int rand;
		int temp;

		for(int i=0 ; i<size ; i++){
			array[i] = i;
		}
		
		for(int i=0 ; i<array.Length ; i++){
			// Integer Random.Range leaves out its upper bound, so element i swaps with an earlier
			// index (i=0 swaps with itself); the result is still a permutation of 0..size-1, and
			// train needs at least as many entries as random_pos.
			rand = Random.Range(0, i);
			temp = array[rand];
			array[rand] = array[i];
			array[i] = temp;
		}

		return array;
	}
}
