using UnityEngine;
using System.Collections.Generic;
public class CarriedCoffinBehavior : MonoBehaviour {
	public Material ceremonificatedMaterial;
	public CoffinState coffinState;

	// Use this for initialization
	void Start () {
		coffinState.ceremoniesDone = new HashSet<MissionRequirements> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Ceremonies are kept as a set, so the same rite applied twice still counts once.
	/// </summary>
	public void ceremonificate(MissionRequirements ceremonyType){
		GetComponent<MeshRenderer> ().material = ceremonificatedMaterial;
		coffinState.ceremoniesDone.Add (ceremonyType);
	}
}
