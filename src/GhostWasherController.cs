using UnityEngine;

/// <summary>
/// Half-transparent copy of a washer that a tutorial hand moves across the dirt. Like the washer it
/// scrubs the dust it touches with a tip offset by deltaX and deltaY, and like the hand it reports the
/// end of its animations (animation events) through OnAnimationFinished.
/// </summary>
public class GhostWasherController : MonoBehaviour
{
	public delegate void EndAnimationHandler(string animationName);
	public event EndAnimationHandler OnAnimationFinished;

	public Animator animator;
	public BaseDustController Dust;

	private float _deltaX;
	private float _deltaY;
	private Vector3 _previousPosition;

	void Awake()
	{
		animator = GetComponent<Animator>();
	}

	public void Init(float deltaX, float deltaY)
	{
		_deltaX = deltaX;
		_deltaY = deltaY;
		_previousPosition = GetCapPosition();
	}

	public void StartAnimation(string name)
	{
		if (animator != null)
		{
			animator.ResetTrigger(name);
			animator.SetTrigger(name);
		}
	}

	public void EndAnimation(string name)
	{
		if (OnAnimationFinished != null)
		{
			OnAnimationFinished(name);
		}
	}

	private Vector3 GetCapPosition()
	{
		Vector3 cap = transform.position;
		cap.x += _deltaX;
		cap.y += _deltaY;
		return cap;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (Dust != null && other.gameObject == Dust.gameObject)
		{
			_previousPosition = GetCapPosition();
		}
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if (Dust != null && other.gameObject == Dust.gameObject)
		{
			Vector3 cap = GetCapPosition();
			Dust.SetState(_previousPosition, cap);
			_previousPosition = cap;
		}
	}
}
