/*
 * Pushes the ball by device tilt and spins its transform to match the distance it actually moved.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class RollABall : MonoBehaviour {
	public Vector3 tilt;
	public float speed;
	private float circ;
	private Vector3 previousPosition;
	
	public RollABall() {
		tilt = Vector3.zero;
	}

	public virtual void Start() {
		// The collider's x extent serves as the radius for the circumference.
		circ = 2 * Mathf.PI * collider.bounds.extents.x;
		previousPosition = transform.position;
	}
	
	public virtual void Update() {
		tilt.x = -1 * Input.acceleration.y;
		tilt.z = Input.acceleration.x;
		rigidbody.AddForce(tilt * speed * Time.deltaTime);
	}

	public virtual void LateUpdate() {
		Vector3 movement = transform.position - previousPosition;
		// The ground displacement becomes a rotation axis, so with circ 3.14 a move of 0.0314
		// along x gives -3.6 degrees about z.
		movement = new Vector3(movement.z, 0, -movement.x);
		transform.Rotate(movement/circ*360, Space.World);
		previousPosition = transform.position;
	}
}
