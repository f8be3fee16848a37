/*
 * Spawns coffin copies around this object's position and keeps them in spawn order, so removal
 * takes the oldest first. Q and W call the two methods with the inspector counts, and other
 * scripts also call them directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoffinSpawnerBehaviour : MonoBehaviour {
	public int coffinSpawnNumber;
	public int coffinDeleteNumber;

	public GameObject coffin;
	public ArrayList coffinlist = new ArrayList();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown(KeyCode.Q)){
			SpawnCoffins(coffinSpawnNumber);
		}
		if(Input.GetKeyDown(KeyCode.W)){
			RemoveCoffins(coffinDeleteNumber);
		}

	}
	public void SpawnCoffins(int coffinsToSpawn){
		GameObject coffinObj; 
		Vector3 offset;
		float offsetX;
		float offsetZ;
		float offsetAngle;
		for (int i = 0; i < coffinsToSpawn; i++){
			offsetX = Random.value - 0.5f;
			offsetZ = Random.value - 0.5f;
			offsetAngle = Random.Range(0,360);
			// Each coffin sits 1/1.5 units above the previous one, with up to ±0.5 jitter on x and
			// z, so a batch forms a rough stack.
			offset = new Vector3( offsetX, i/1.5f, offsetZ);
			coffinObj = (GameObject)Instantiate (coffin, transform.position + offset, Quaternion.Euler (0, offsetAngle,0));
			coffinlist.Add (coffinObj);
		}
	} 
	
	/// <summary>
	/// Returns false as soon as the list runs dry, but coffins removed before that stay removed:
	/// asking for 3 with 2 left destroys both and returns false.
	/// </summary>
	public bool RemoveCoffins(int coffinsToRemove){
		GameObject coffinObj;
		for (int i = 0; i < coffinsToRemove; i++) {
			if(coffinlist.Count > 0){
			coffinObj = (GameObject)coffinlist[0];
			coffinlist.Remove (coffinlist[0]);
			Destroy (coffinObj);
			}else{
				return false;
			}
		}
		return true;
	} 
}
