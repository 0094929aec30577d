/*
 * Drives the object's audio source from game events: pause, resume and start events pause, replay
 * and restart the track. It listens only while enabled.
 */
using UnityEngine;
using Project.Events;

namespace Project
{
	public class GameplayMusic : MonoBehaviour, IEventListener<GameEvent>
	{
		void IEventListener<GameEvent>.HandleEvent(GameEvent e)
		{
			if (e.Special == GameEvent.PAUSED)
			{
				PauseMusic();
			}

			if (e.Special == GameEvent.RESUME)
			{
				UnPauseMusic();
			}

			if (e.Special == GameEvent.STARTED)
			{
				RestartMusic();
			}
		}

		private void Start()
		{
			_source = audio;
			// If a game is already playing when Start runs, its start event has passed, so the
			// track is restarted here.
			_source.mute = true;

			if (Gameplay.IsPlaying)
			{
				RestartMusic();
			}
		}

		private void PauseMusic()
		{
			if (_source == null)
				return;

			_source.Pause();
		}

		private void UnPauseMusic()
		{
			if (_source == null)
				return;

			_source.Play();
		}

		private void RestartMusic()
		{
			if (_source == null)
				return;

			// Calling Stop before Play makes playback begin from the start instead of resuming.
			_source.Stop();
			_source.Play();
		}

		private void OnEnable()
		{
			Notification<GameEvent>.AddListener(this);
		}

		private void OnDisable()
		{
			Notification<GameEvent>.RemoveListener(this);
		}

		private AudioSource _source;
	}
}
