using UnityEngine;
using UnityEngine.UI;
public class MoneyManager : MonoBehaviour {
	public GameObject moneyLabelObject;
	public static MoneyManager instance;

	Text moneyLabel;
	int money;

	// Use this for initialization
	void Start () {
		instance = this;
		moneyLabel = moneyLabelObject.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// Zero-pads to six digits: 1234 shows as $001234.
		moneyLabel.text = string.Format("${0:000000}", money);
	}

	/// <summary>
	/// Negative amounts spend, and nothing stops the total going below zero.
	/// </summary>
	public void earn(int amount)
	{
		money += amount;
	}

	public int getMoney()
	{
		return money;
	}
}
