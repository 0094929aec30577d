using UnityEngine;

/// <summary>
/// A chain of cubic Bezier curves sharing their end points: points 0-3 make the first curve,
/// 3-6 the second and so on. t runs from 0 to 1 over the whole spline.
/// </summary>
public class BezierSpline : MonoBehaviour {

	public Vector3[] points;

	[SerializeField]
	private bool loop;

	public bool Loop {
		get {
			return loop;
		}
	}

	public int CurveCount {
		get {
			return (points.Length - 1) / 3;
		}
	}

	public Vector3 GetPoint (float t) {
		int i = GetCurveStart(ref t);
		return transform.TransformPoint(Bezier.GetPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t));
	}

	public Vector3 GetVelocity (float t) {
		int i = GetCurveStart(ref t);
		return transform.TransformPoint(Bezier.GetFirstDerivative(points[i], points[i + 1], points[i + 2], points[i + 3], t)) - transform.position;
	}

	public Vector3 GetDirection (float t) {
		return GetVelocity(t).normalized;
	}

	/// <summary>
	/// Turns the spline's t into the first point index of its curve and the t within that curve.
	/// </summary>
	private int GetCurveStart (ref float t) {
		int i;
		if (t >= 1f) {
			t = 1f;
			i = points.Length - 4;
		}
		else {
			t = Mathf.Clamp01(t) * CurveCount;
			i = (int)t;
			t -= i;
			i *= 3;
		}
		return i;
	}
}
