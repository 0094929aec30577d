/*
 * Drives the on-screen Masha character. Awake creates the skeleton prefab for the current
 * difficulty under avatarPlace and loads the funny, sad and idle animation packs. Each Play method
 * shows the next animation of its pack in turn. After _resetTime it switches back to Masha_idle1
 * and starts a cooldown of maxAnimTime, which FixedUpdate counts down. While an animation plays or
 * the cooldown runs, further requests are ignored unless AlwaysPlayAnim is set.
 */
using UnityEngine;
using Project.Animations;

public class MashaNewAnimator : MonoBehaviour
{
	public static MashaNewAnimator Instance;

	[SerializeField]
	private bool AlwaysPlayAnim;

	public Transform avatarPlace;
	public GameObject mashaSkeletonAnimationEasy;
	public GameObject mashaSkeletonAnimationNormal;
	public GameObject mashaSkeletonAnimationHard;
	private SkeletonAnimation animator;
	private AnimationInfoPack _funnyAnims;
	private AnimationInfoPack _sadAnims;
	private AnimationInfoPack _idleAnims;
	private int _currentFunnyAnim;
	private int _currentIdleAnim;
	private int _currentSadAnim;
	/// <summary>
	/// Cooldown left before another animation may start; it begins at 0, so requests pass only
	/// after the first FixedUpdate takes it below 0.
	/// </summary>
	private float _currentAnimTime;
	private bool _playingAnim;

	[SerializeField]
	private float maxAnimTime = 3f;
	private float _resetTime = 1.25f;


	void Awake ()
	{
		Instance = this;

		_funnyAnims = Resources.Load<AnimationInfoPack> ("Animations/Masha/funny");
		_sadAnims = Resources.Load<AnimationInfoPack> ("Animations/Masha/sad");
		_idleAnims = Resources.Load<AnimationInfoPack> ("Animations/Masha/idle");

		switch (Project.App.CurrentDifficulty)
		{
		case Project.DifficultyMode.Easy:
			animator = (Instantiate (mashaSkeletonAnimationEasy, Vector3.zero, avatarPlace.rotation) as GameObject).GetComponent<SkeletonAnimation> ();
			break;

		case Project.DifficultyMode.Normal:
			animator = (Instantiate (mashaSkeletonAnimationNormal, Vector3.zero, avatarPlace.rotation) as GameObject).GetComponent<SkeletonAnimation> ();
			break;

		case Project.DifficultyMode.Hard:
			animator = (Instantiate (mashaSkeletonAnimationHard, Vector3.zero, avatarPlace.rotation) as GameObject).GetComponent<SkeletonAnimation> ();
			break;
		}

		// Reparenting first, then setting local scale and position, places the skeleton exactly at
		// avatarPlace on its layer.
		animator.gameObject.transform.parent = avatarPlace.transform;
		animator.gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
		animator.gameObject.transform.localPosition = new Vector3 (0, 0, 0);
		animator.gameObject.SetLayer (avatarPlace.gameObject.layer);
	}

	public void PlayFunnyAnim()
	{
		// && binds tighter than ||, so AlwaysPlayAnim alone passes the check, even in the middle
		// of an animation.
		if (_currentAnimTime < 0 && !_playingAnim || AlwaysPlayAnim) {
			var currentAnim = _funnyAnims.Animations [_currentFunnyAnim];

			if (animator != null) {
				animator.AnimationName = currentAnim.AnimationName;
				animator.Reset ();
			}

			Invoke ("ResetToIdleAnim", _resetTime);

			// Round robin: with three animations the index goes 0, 1, 2, 0.
			_currentFunnyAnim += 1;

			if (_currentFunnyAnim >= _funnyAnims.Animations.Length) {
				_currentFunnyAnim = 0;
			}

			_playingAnim = true;
		}
	}

	public void PlayIdleAnim()
	{
		// The idle sound plays on every call, even when the animation request is refused.
		SoundManager.Instance.PlaySound("idle");
		if (_currentAnimTime < 0 && !_playingAnim || AlwaysPlayAnim) {
			var currentAnim = _idleAnims.Animations [_currentIdleAnim];

			if (animator != null) {
				animator.AnimationName = currentAnim.AnimationName;
				animator.Reset ();
			}

			Invoke ("ResetToIdleAnim", _resetTime);

			_currentIdleAnim += 1;

			if (_currentIdleAnim >= _idleAnims.Animations.Length) {
				_currentIdleAnim = 0;
			}

			_playingAnim = true;
		}
	}

	public void PlaySadAnim()
	{
		if (_currentAnimTime < 0 && !_playingAnim || AlwaysPlayAnim) {
			var currentAnim = _sadAnims.Animations [_currentSadAnim];

			if (animator != null) {
				animator.AnimationName = currentAnim.AnimationName;
				animator.Reset ();
			}

			Invoke ("ResetToIdleAnim", _resetTime);

			_currentSadAnim += 1;

			if (_currentSadAnim == _sadAnims.Animations.Length) {
				_currentSadAnim = 0;
			}

			_playingAnim = true;
		}
	}

	void FixedUpdate()
	{
		if (!_playingAnim && _currentAnimTime >= 0)
		{
			// Inside FixedUpdate, Time.deltaTime gives the fixed step, so the cooldown counts down
			// in game seconds.
			_currentAnimTime -= Time.deltaTime;
		}
	}


	private void ResetToIdleAnim()
	{
		_playingAnim = false;
		_currentAnimTime = maxAnimTime;
		if (animator != null) {
			animator.AnimationName = "Masha_idle1";
			animator.Reset ();
		}
	}
}
