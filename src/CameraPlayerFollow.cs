/*
 * Each physics tick, eases the camera 10% of the way toward a point 100 units back along its own
 * forward axis from the target.
 */
using UnityEngine;

public class CameraPlayerFollow : MonoBehaviour
{
	public Transform target;		// Set in the editor
	public float expFactor = 0.9f;

	void FixedUpdate()
	{		
		Vector3 desiredPosition = target.position + transform.localRotation * new Vector3(0,0,-100);

		transform.localPosition = transform.localPosition * expFactor + desiredPosition * (1 - expFactor);
	}
}
