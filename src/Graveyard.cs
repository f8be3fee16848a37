using UnityEngine;
using System.Collections.Generic;
public class Graveyard : MonoBehaviour {
	// Use this for initialization
	public List<CoffinState> coffins;

	void Start () {
		coffins = new List<CoffinState>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public bool disposeCoffin(CoffinState coffin){
		coffins.Add(coffin);
		return true;
	}

	public void resetCoffins(){
		coffins.Clear();
	}
}
