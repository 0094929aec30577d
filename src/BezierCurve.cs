/*
 * A single cubic Bezier curve whose four control points are stored in local space; points and
 * velocities are returned in world space through the object's transform.
 */
using UnityEngine;

public class BezierCurve : MonoBehaviour {

	public Vector3[] points;

	public Vector3 GetPoint (float t) {
		// The points array must hold at least four entries; Reset fills it with four points along
		// the local x axis.
		return transform.TransformPoint(Bezier.GetPoint(points[0], points[1], points[2], points[3], t));
	}

	public Vector3 GetVelocity (float t) {
		// Subtracting transform.position cancels the translation, so the derivative is only
		// rotated and scaled.
		return transform.TransformPoint(Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t)) - transform.position;
	}

	public Vector3 GetDirection (float t) {
		return GetVelocity(t).normalized;
	}

	public void Reset () {
		points = new Vector3[] {
			new Vector3(1f, 0f, 0f),
			new Vector3(2f, 0f, 0f),
			new Vector3(3f, 0f, 0f),
			new Vector3(4f, 0f, 0f)
		};
	}
}
