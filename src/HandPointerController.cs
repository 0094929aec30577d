/*
 * Drives one hand-pointer hint object. Awake stores the latest instance for GetInstance and hides
 * it, StartAnimation shows it and fires an animator trigger, and EndAnimation passes a finished
 * animation's name on to subscribers. A separate marker sprite is placed and scaled to fit a drag
 * target.
 */
using UnityEngine;
using SmartLocalization;

public class HandPointerController : MonoBehaviour {

	// Hand animation triggers, also the names its animation events report back.
	public const string Click = "Click";
	public const string Hold = "Hold";
	public const string Release = "Release";
	public const string Tiling = "Tiling";

	public delegate void EndAnimationHandler(string animationName);
	public event EndAnimationHandler OnAnimationFinished;

	private Animator _animator;
	public GameObject Marker;
	public Transform tiltAnchor;

	static private HandPointerController _instance;

	public static HandPointerController GetInstance()
	{
		return _instance;
	}

	private void Awake()
	{
		_instance = this;
		_animator = GetComponent<Animator>();
		gameObject.SetActive (false);
	}

	public void StartAnimation(string name)
	{
		gameObject.SetActive (true);
		if(_animator != null)
		{
			// Clears a trigger left pending from an earlier call before setting it again.
			_animator.ResetTrigger(name);
			_animator.SetTrigger(name);
		}
	}

	public void EndAnimation(string name)
	{
		if (OnAnimationFinished != null) {
			OnAnimationFinished (name);
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void ShowMarker(Vector2 dragEndPosition, DragAndTapStateController stateController)
	{
		Marker.SetActive(true);
		Marker.transform.position = dragEndPosition;
		Vector3 sc = new Vector3(1,1,1);
		SpriteRenderer sr = stateController.GetComponent<SpriteRenderer>();
		// The larger side of the target sprite divided by the marker width, times the target's x
		// scale; for example, a 200px target, a 100px marker and a scale of 0.5 give 1.
		sc *= Mathf.Max(sr.sprite.rect.width,sr.sprite.rect.height) / Marker.GetComponent<SpriteRenderer>().sprite.rect.width * stateController.transform.localScale.x;
		// Adds 0.15 on every axis, so 1 becomes 1.15.
		Marker.transform.localScale = sc + new Vector3(0.15f,0.15f,0.15f);
	}

	public void HideMarker()
	{
		Marker.SetActive(false);
	}
}
