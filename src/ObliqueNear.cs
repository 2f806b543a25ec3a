/*
 * Replaces the camera's near clip plane with a downward-facing horizontal plane through the plane
 * transform, by bending the projection matrix in OnPreCull before every cull.
 */
using System;
using UnityEngine;

[Serializable]
public class Boundary {
	public Vector2 min;
	public Vector2 max;
	
	public Boundary() {
		min = Vector2.zero;
		max = Vector2.zero;
	}
}

[Serializable]
public class ObliqueNear : MonoBehaviour {
	public Transform plane;
	
	/// <summary>
	/// Takes the clip-space corner on the plane's side back into camera space, scales the plane so
	/// its dot with that corner is 2, then rewrites row 2 (indices 2, 6, 10, 14) as the plane minus
	/// row 3.
	/// </summary>
	public virtual Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane) {
		var corner = projection.inverse * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1f, 1f);
		var scaledPlane = clipPlane * (2f/(Vector4.Dot(clipPlane, corner)));
		projection[2] = scaledPlane.x - projection[3];
		projection[6] = scaledPlane.y - projection[7];
		projection[10] = scaledPlane.z - projection[11];
		projection[14] = scaledPlane.w - projection[15];
		return projection;
	}
	
	public virtual void OnPreCull() {
		Matrix4x4 projection = camera.projectionMatrix;
		Matrix4x4 worldToCamera = camera.worldToCameraMatrix;
		Vector3 planePosition = worldToCamera.MultiplyPoint(plane.position);
		// The normal is world down carried into camera space, and w makes the plane pass through
		// planePosition.
		Vector3 planeNormal = worldToCamera.MultiplyVector(- Vector3.up);
		planeNormal.Normalize();
		Vector4 clipPlane = planeNormal;
		clipPlane.w = -Vector3.Dot(planeNormal, planePosition);
		camera.projectionMatrix = CalculateObliqueMatrix(projection, clipPlane);
	}
}
