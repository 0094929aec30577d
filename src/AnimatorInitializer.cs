/*
 * Keeps a SkeletonAnimation's playback speed in step with the game's pause state and with outside
 * pause requests. Start sets the speed from the level's sawingSpeed. Pausing stores the current
 * timeScale in _speed and sets it to 0, and resuming restores _speed.
 */
using UnityEngine;
using CYTEBEX.ValnoRio.Logs;
using Project;

public class AnimatorInitializer : MonoBehaviour
{

	private LogsGameParameters _gameSettings;
	private SkeletonAnimation _skeletonAnimation;
	private float _speed;
	/// <summary>
	/// True while a caller has paused playback through SetAnimationPlayback(false). Update then
	/// neither pauses nor resumes on its own, so an outside pause outlasts the game being unpaused.
	/// </summary>
	private bool _externalPaused;

	void Start ()
	{
		_gameSettings = (LogsGameParameters)Gameplay.Context.Game.GetSpecificParams();
		_skeletonAnimation = GetComponent<SkeletonAnimation>();
		_skeletonAnimation.timeScale = _gameSettings.sawingSpeed;
	}

	void Update()
	{
		if (Gameplay.Paused && _skeletonAnimation.timeScale != 0f && !_externalPaused)
		{
			PauseAnimation();
		}

		if (!Gameplay.Paused && _skeletonAnimation.timeScale == 0f && _speed != 0f && !_externalPaused)
		{
			ResumeAnimation();
		}
	}

	/// <summary>
	/// Passing true clears the outside pause and resumes, and passing false sets it and pauses.
	/// Either call takes effect at once, whatever the game's pause state.
	/// </summary>
	public void SetAnimationPlayback(bool state)
	{
		_externalPaused = !state;
		if (state)
		{
			ResumeAnimation();
		}
		else
		{
			PauseAnimation();
		}
	}

	private void PauseAnimation()
	{
		if (_skeletonAnimation.timeScale != 0f)
		{
			_speed = _skeletonAnimation.timeScale;
			_skeletonAnimation.timeScale = 0f;
		}
	}

	private void ResumeAnimation()
	{
		// Only resumes from a real pause. A timeScale of 0 with no saved speed stays at 0.
		if(_skeletonAnimation.timeScale == 0f && _speed != 0f)
		{
			_skeletonAnimation.timeScale = _speed;
		}
	}
}
