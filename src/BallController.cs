using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class BallController : MonoBehaviour {
	// Pushing force; the speed boost raises it to 50.
	public static float ballspeed;
	public static bool isAndroidMode;
	// Camera yaw and pitch in degrees, turned by touch drags in Menu.
	public static float x;
	public static float y = 30;
	public Transform cameraTransform;
	public float distance = 8;

	public virtual void Awake() {
		// Back to the base force on each scene load, as Menu.Awake clears the "speed" flag.
		ballspeed = 20;
		isAndroidMode = Application.platform == RuntimePlatform.Android;
	}

	public virtual void FixedUpdate() {
		// Arrows push ahead and to the right as seen from the camera.
		Quaternion yaw = Quaternion.Euler(0, x, 0);
		rigidbody.AddForce((yaw * Vector3.forward * Menu.keyforward + yaw * Vector3.right * Menu.keyright) * ballspeed);
	}

	public virtual void LateUpdate() {
		cameraTransform.rotation = Quaternion.Euler(y, x, 0);
		cameraTransform.position = transform.position - cameraTransform.forward * distance;
	}
}
