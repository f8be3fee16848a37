/*
 * When the balance covers the price, destroys spawnObject, enables the bought object, deducts the
 * price and counts facilities; otherwise returns false and changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Purchasable : MonoBehaviour {

	public GameObject purchasableObject;
	public GameObject spawnObject;
	public int price;
	public bool isFacility;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public bool purchase()
	{
		if(price <= MoneyManager.instance.getMoney())
		{
			Destroy(spawnObject);
			purchasableObject.SetActive(true);
			MoneyManager.instance.earn(-price);
			if (isFacility){
				GameLogic.instance.onFacilityPurchased();
			}
			return true;
		}
		
		return false;
		
	}
}
