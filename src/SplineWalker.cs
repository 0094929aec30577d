/*
 * Moves the object along the spline, covering it once per duration seconds. Once stops at the end,
 * Loop wraps back to the start, and any other mode bounces back and forth; lookForward also turns
 * the object to face its direction of travel.
 */
using UnityEngine;

public class SplineWalker : MonoBehaviour
{
	public BezierSpline spline;

	public float duration;

	public bool lookForward;

	public SplineWalkerMode mode;

	public float progress;

	private bool goingForward = true;

	private void Update ()
	{
		if (goingForward)
		{
			progress += Time.deltaTime / duration;
			if (progress > 1f)
			{
				if (mode == SplineWalkerMode.Once)
				{
					progress = 1f;
				}
				else if (mode == SplineWalkerMode.Loop)
				{
					progress -= 1f;
				}
				else
				{
					// Ping-pong reflects the overshoot: progress 1.1 becomes 0.9, and the walker
					// then runs backwards.
					progress = 2f - progress;
					goingForward = false;
				}
			}
		}
		else
		{
			progress -= Time.deltaTime / duration;
			if (progress < 0f)
			{
				// Progress is reflected the same way at the start, so -0.05 becomes 0.05.
				progress = -progress;
				goingForward = true;
			}
		}

		Vector3 position = spline.GetPoint(progress);
		transform.localPosition = position;
		if (lookForward)
		{
			transform.LookAt(position + spline.GetDirection(progress));
		}
	}
}
