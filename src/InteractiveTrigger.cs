/*
 * Lets the player fire an action with Fire1 while standing inside this trigger volume. Entering
 * records the PlayerController and shows the caption, pressing calls its onTriggerActivate, and
 * leaving or deactivate forgets the player.
 */
using UnityEngine;

public class InteractiveTrigger : MonoBehaviour {

	public GameObject caption; 
	public bool isActive;
	private PlayerController player;

	public bool oneShot = true;

	private bool canFire = true;

	void Update()
	{
		if(Input.GetButtonDown("Fire1") && player != null && canFire)
		{
			// A one-shot trigger stays ready when a purchase fails.
			canFire = !player.onTriggerActivate(gameObject) || !oneShot;
			caption.SetActive(canFire);
			isActive = true;

		}
	}
	void OnTriggerEnter(Collider other){

		PlayerController pc = other.gameObject.GetComponent<PlayerController>();
		if (pc){
			player = pc;
			caption.SetActive(canFire);
		}
	}
	void OnTriggerExit(Collider other){
		PlayerController pc = other.gameObject.GetComponent<PlayerController>();
		if (pc){
			player = null;
			caption.SetActive(false);
		}
	}

	/// <summary>
	/// GameLogic calls this when a mission is requested, which hides the caption and drops the
	/// recorded player.
	/// </summary>
	public void deactivate()
	{
		player = null;
		caption.SetActive(false);
	}

	void OnDestroy()
	{
		caption.SetActive(false);
	}
}
