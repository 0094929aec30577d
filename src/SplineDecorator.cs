/*
 * On Awake, places frequency copies of each item at evenly spaced parameters along the spline,
 * optionally turns each toward the spline direction, and parents them to this object.
 */
using UnityEngine;

public class SplineDecorator : MonoBehaviour {

	public BezierSpline spline;

	public int frequency;

	public bool lookForward;

	public Transform[] items;

	private void Awake () {
		if (frequency <= 0 || items == null || items.Length == 0) {
			return;
		}
		// With an open spline, N items need N - 1 gaps so the first and last sit on the ends; for
		// example, two items with frequency 2 give a step of 1/3. A loop uses 1/N so the last item
		// doesn't land on the first, and a total of one item takes this branch to avoid dividing
		// by zero.
		float stepSize = frequency * items.Length;
		if (spline.Loop || stepSize == 1) {
			stepSize = 1f / stepSize;
		}
		else {
			stepSize = 1f / (stepSize - 1);
		}
		int currentItem = 0;
		for (int p = 0; p < frequency; p++) {
			for (int i = 0; i < items.Length; i++, currentItem++) {
				Transform item = Instantiate(items[i]) as Transform;
				Vector3 position = spline.GetPoint(currentItem * stepSize);
				item.transform.localPosition = position;
				if (lookForward) {
					item.transform.LookAt(position + spline.GetDirection(currentItem * stepSize));
				}
				item.transform.parent = transform;
			}
		}
	}
}
