/*
 * Keeps this object pinned to a target every frame, copying its position and, when faceForward is
 * set, its facing direction as well.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowTransform : MonoBehaviour {
	public Transform targetTransform;
	public bool faceForward;
	private Transform thisTransform;

	public virtual void Start() {
		thisTransform = transform;
	}
	
	public virtual void Update() {
		thisTransform.position = targetTransform.position;
		if (faceForward) {
			thisTransform.forward = targetTransform.forward;
		}
	}
}
