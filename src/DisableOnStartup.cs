using UnityEngine;

public class DisableOnStartup : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.gameObject.SetActive(false);
	}
}
