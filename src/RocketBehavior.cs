using UnityEngine;

public class RocketBehavior : MonoBehaviour {
	public float speed = 20f;
	public float maxHeight = 60f;

	private Vector3 startPosition;
	private bool isFlying;

	// Use this for initialization
	void Start () {
		startPosition = transform.localPosition;
	}

	// Update is called once per frame
	void Update () {
		if (isFlying){
			transform.localPosition = transform.localPosition + new Vector3(0, speed * Time.deltaTime, 0);
			// Once well up, it is back in its place, ready for the next launch.
			if (transform.localPosition.y - startPosition.y > maxHeight){
				transform.localPosition = startPosition;
				isFlying = false;
			}
		}
	}

	public void launch(){
		isFlying = true;
	}
}
