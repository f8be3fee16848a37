/*
 * Moves the avatar from input taken relative to the camera's heading, and acts on the interaction
 * triggers it stands in. onTriggerActivate switches on the trigger object's name. It picks up
 * coffins from the spawner into a stack carried by the avatar, hands them to the graveyard, or
 * marks every carried coffin with a facility's ceremony. Rocket and bagger triggers mark and
 * dispose of the coffins in one step. Any Purchasable on the trigger then decides the return
 * value.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlayerController : MonoBehaviour {
	
	public int coffinsCarried;
	public int maxCoffinsCarried = 6;
	public GameObject coffin;
	public Transform coffinPrefab;
	/// <summary>
	/// Carried coffins are children of the avatar kept in pickup order, and their count sets the
	/// height of the next one.
	/// </summary>
	private List<GameObject> carriedCoffins = new List<GameObject>();
	public Transform mainCamera;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	
	// False when a purchase fails.
	public bool onTriggerActivate(GameObject trigger){
		switch (trigger.name)
		{
		// Coffin pickup logic
		case "CoffinPickupTrigger":
		{
			// Capacity is checked first, so no coffin leaves the spawner when the stack is full;
			// RemoveCoffins(1) is false when the spawner is empty.
			if (carriedCoffins.Count < maxCoffinsCarried && GameLogic.instance.coffinSpawner.RemoveCoffins(1))
			{
				int coffinOrderNumber = carriedCoffins.Count;
				Transform carriedCoffin = (Transform)Instantiate(coffinPrefab, Vector3.zero, Quaternion.identity);
				carriedCoffin.localScale *= 0.75f;
				carriedCoffin.parent = transform;
				// Each coffin rests 0.45 above the previous one, so the third pickup (index 2)
				// sits at a height of 0.9.
				carriedCoffin.localPosition = new Vector3(-0.7f, coffinOrderNumber*0.45f, 0);
				// Turned 90° with up to ±16° of random yaw.
				carriedCoffin.localRotation = Quaternion.Euler(new Vector3(0, 90 + (Random.value * 32f) - 16f, 0));
				carriedCoffins.Add(carriedCoffin.gameObject);
			}
		}
		break;
		
		// Dispose of coffins in graveyard
		case "GraveyardTrigger":
		{
			// Each coffin's state is handed to the graveyard before its object is destroyed. The
			// list is cleared after the loop, because changing a list while iterating it with
			// foreach throws.
			foreach(var coffin in carriedCoffins)
			{
				trigger.GetComponent<Graveyard>().disposeCoffin(coffin.GetComponent<CarriedCoffinBehavior>().coffinState);
				Destroy(coffin);
			}
			carriedCoffins.Clear();
		}
		break;
		
		// Handle ceremonification at facilities
		case "MorticianTrigger":
		{
			foreach(var coffin in carriedCoffins)
			{
				coffin.GetComponent<CarriedCoffinBehavior>().ceremonificate (MissionRequirements.Mortician); 
			}				
		}
		break;
		case "ZombifierTrigger":
		{
			foreach(var coffin in carriedCoffins)
			{
				coffin.GetComponent<CarriedCoffinBehavior>().ceremonificate (MissionRequirements.Zombifier); 
			}				
		}
		break;
		case "RocketTrigger":
		{
			// With nothing carried, the rocket does not launch.
			if(carriedCoffins.Count > 0){
			foreach(var coffin in carriedCoffins)
			{
				coffin.GetComponent<CarriedCoffinBehavior>().ceremonificate (MissionRequirements.SunBurn);
				// Coffins go straight into the graveyard, found by scene name, so this trip counts
				// toward the mission just as a burial does.
				GameObject.Find("GraveyardTrigger").GetComponent<Graveyard>().disposeCoffin(coffin.GetComponent<CarriedCoffinBehavior>().coffinState);
				Destroy(coffin);
			}
			carriedCoffins.Clear();
			GameObject.Find("Rocket_Pref").GetComponent<RocketBehavior>().launch();}
			
		}
		break;
		case "Bagger288Trigger":
		{
			if(carriedCoffins.Count > 0){
			foreach(var coffin in carriedCoffins)
			{
				coffin.GetComponent<CarriedCoffinBehavior>().ceremonificate (MissionRequirements.Bagger288);
				GameObject.Find("GraveyardTrigger").GetComponent<Graveyard>().disposeCoffin(coffin.GetComponent<CarriedCoffinBehavior>().coffinState);
				Destroy(coffin);
			}
			carriedCoffins.Clear();}
			
		}
		break;
		case "CathedralTrigger":
		{
			foreach(var coffin in carriedCoffins)
			{
				coffin.GetComponent<CarriedCoffinBehavior>().ceremonificate (MissionRequirements.Chapel); 
			}	
		}
		break;
		
		// Mission marker activator
		case "MissionTrigger":
			GameLogic.instance.requestNewMission();
			break;
		
		// Catch all for onetime purchasables
		default:
			break;
		}
		
		// This runs after the switch, so a trigger's action takes place even when its purchase
		// fails. Triggers without a Purchasable report true.
		Purchasable purchase = trigger.GetComponent<Purchasable>();
		if (purchase)
		{
			return purchase.purchase();
		}
		return true;
	}
	
	void FixedUpdate()
	{
		Vector3 movement = Vector3.zero;
		Vector3 rawMovement = Vector3.zero;
		// Without a GameLogic instance, or outside Mission and Idle, movement stays zero, and the
		// velocity set below then stops horizontal motion.
		if (GameLogic.instance && GameLogic.instance.shouldHaveControlOverAvatar())
		{
			movement = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			rawMovement = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical"));
			
		}
		// Input is rotated by the camera's yaw, so forward on the stick moves along the camera's
		// horizontal facing.
		movement = Quaternion.Euler(0, mainCamera.eulerAngles.y, 0) * movement;
		rawMovement = Quaternion.Euler(0, mainCamera.eulerAngles.y, 0) * rawMovement;
		if (rawMovement != Vector3.zero) {
			Vector3 direction = rawMovement.normalized;
			// Moving along +z gives atan2(0,1) = 0 and a yaw of 180°; moving along +x gives a yaw
			// of 270°.
			transform.localRotation = Quaternion.AngleAxis(180 + (Mathf.Atan2(direction.x,direction.z) * Mathf.Rad2Deg), new Vector3(0,1,0));
		}
		// Horizontal speed is 6 units per second per unit of raw input, while vertical velocity is
		// kept from the rigidbody so gravity still acts.
		var newVelocity = rawMovement * 6;
		newVelocity.y = GetComponent<Rigidbody>().velocity.y;
		GetComponent<Rigidbody>().velocity = newVelocity;
	
		
	}

	void OnTriggerEnter(Collider other){
		Graveyard graveyard = other.GetComponent<Graveyard>();
		if (graveyard){

		}

	}
}
