/*
 * Plays the character's Spine animations and keeps her in an idle loop between them. Callers
 * request an animation through the public PlayAnimation or the random helpers. A request is
 * accepted only while canPlayNewAnimation is set and the cooldown timer has run out, and
 * UpdateInherit plays it after the requested delay. When an animation ends, ListenerUpdateComplete
 * restarts the cooldown and idle timers, falls back to looping MashaIdle1 for a non-interrupting
 * animation, and reopens requests. FixedUpdateInherit requests a random idle animation whenever
 * the idle timer fires.
 */
using Games.MashaDumplings.Core;
using Games.MashaDumplings.Managers.MashaAnimationManager.Settings;
using Games.MashaBerries.Types;
using UnityEngine;
using BRITETIX_Timer = Games.MashaBerries.Core.BRITETIX_Timer;

namespace Games.MashaDumplings.GameEngine.Managers.MashaAnimationManager
{
	public class MashaAnimationManager : ManagerBase
	{
		private SkeletonAnimation mashaSkeletonAnimation;

		private MashaAnimationSettings mashaAnimationSettings;

		/// <summary>
		/// Non-null while an accepted request waits out its delay; cleared when UpdateInherit plays
		/// it.
		/// </summary>
		private BRITETIX_Timer delayBeforePlayTimer;

		private MashaAnimationType mashaAnimationType;

		private MashaAnimationType playingAnimationType;
		private MashaAnimationType nextAnimationType;

		private BRITETIX_Timer playIdleAnimationTimer;
		private float playIdleAnimationDelay;

		/// <summary>
		/// Cleared by an accepted request other than None and set again when an animation ends, so
		/// only one such request is in flight.
		/// </summary>
		private bool canPlayNewAnimation;
		/// <summary>
		/// Set from the interuption argument of each play; when it is true, the end of that
		/// animation does not fall back to MashaIdle1.
		/// </summary>
		private bool interuptedAnimation;

		/// <summary>
		/// The cooldown of playNewAnimationDelay seconds after an animation ends, during which
		/// requests are ignored.
		/// </summary>
		private BRITETIX_Timer canPlayNewAnimationTimer;
		private float playNewAnimationDelay;

		protected override void InitializeInherit(GameEngineToken token)
		{
			mashaSkeletonAnimation = GameEngine.GetInstance().GetMashaSkeletonAnimation();

			mashaAnimationSettings = GameEngine.GetInstance().GetSettings<MashaAnimationSettings>();

			canPlayNewAnimation = true;

			canPlayNewAnimationTimer = new BRITETIX_Timer();
			playNewAnimationDelay = 3f;

			playIdleAnimationDelay = 8f;
			playIdleAnimationTimer = new BRITETIX_Timer();

			interuptedAnimation = false;

			playIdleAnimationTimer.Wait(playIdleAnimationDelay);
		}

		protected override void StartInherit(GameEngineToken token)
		{
			// A zero wait lets the first request through without a cooldown.
			canPlayNewAnimationTimer.Wait(0);

			playIdleAnimationTimer.Wait(playIdleAnimationDelay);

			// Starts with looping MashaIdle4 marked as an interruption, so its end does not switch
			// to MashaIdle1.
			PlayAnimation(MashaAnimationType.MashaIdle4, true, true);
		}

		protected override void UpdateInherit(GameEngineToken token)
		{
			if (delayBeforePlayTimer != null)
			{
				if (delayBeforePlayTimer.IfReady())
				{
					delayBeforePlayTimer = null;

					// Requested animations play once and are marked as interruptions.
					PlayAnimation(mashaAnimationType, false, true);
				}
			}
		}

		protected override void FixedUpdateInherit(GameEngineToken token)
		{
			if (playIdleAnimationTimer.IfReady())
			{
				// Re-arms at 20 s before asking for an idle animation. The request goes through
				// the same gate, so it is dropped during a cooldown or while another request is
				// pending, and an animation's end later resets the timer to
				// playIdleAnimationDelay.
				playIdleAnimationTimer.Wait(20f);

				PlayRandomIdleAnimation(0);
			}
		}

		protected override void DestroyInherit(GameEngineToken token)
		{
			mashaSkeletonAnimation.state.End -= ListenerUpdateComplete;
		}

		public void PauseTimer()
		{
			canPlayNewAnimationTimer.Pause();
			playIdleAnimationTimer.Pause();
		}

		public void ResumeTimer()
		{
			canPlayNewAnimationTimer.Resume();
			playIdleAnimationTimer.Resume();
		}

		/// <summary>
		/// Subscribed to the skeleton state's End event in PlayAnimation.
		/// </summary>
		private void ListenerUpdateComplete(Spine.AnimationState state, int trackindex)
		{
            if (!interuptedAnimation && nextAnimationType == MashaAnimationType.None && playingAnimationType != MashaAnimationType.None)
            {
                canPlayNewAnimationTimer.Wait(playNewAnimationDelay);
            }
            else if (nextAnimationType != MashaAnimationType.None)
            {
                canPlayNewAnimationTimer.Wait(playNewAnimationDelay);
            }

			playIdleAnimationTimer.Wait(playIdleAnimationDelay);

			// Only a non-interrupting animation falls back to looping MashaIdle1, and the fallback
			// itself is non-interrupting.
			if (!interuptedAnimation && playingAnimationType != MashaAnimationType.None)
			{
                canPlayNewAnimationTimer.Wait(playNewAnimationDelay);

				playingAnimationType = MashaAnimationType.MashaIdle1;
				PlayAnimation(MashaAnimationType.MashaIdle1, true, false);
			}

			interuptedAnimation = false;

			// Reopens requests, though the cooldown set above still holds them off for
			// playNewAnimationDelay seconds.
			canPlayNewAnimation = true;
        }

		/// <summary>
		/// Looks up the Spine name for the type, restarts the skeleton with it, and records the
		/// type as both the next and the playing animation.
		/// </summary>
		private void PlayAnimation(MashaAnimationType mashaAnimationType, bool loop, bool interuption)
		{
			var animation = mashaAnimationSettings.GetMashaAnimation(mashaAnimationType);
			var animationName = animation.animationName;

			nextAnimationType = mashaAnimationType;

			interuptedAnimation = interuption;

			mashaSkeletonAnimation.loop = loop;
			mashaSkeletonAnimation.AnimationName = animationName;
			mashaSkeletonAnimation.Reset();

			// Removing before adding keeps exactly one subscription, however many times animations
			// are played.
			mashaSkeletonAnimation.state.End -= ListenerUpdateComplete;
			mashaSkeletonAnimation.state.End += ListenerUpdateComplete;

			switch (mashaAnimationType)
			{
				case MashaAnimationType.MashaSad1:
				case MashaAnimationType.MashaSad2:
				case MashaAnimationType.MashaSad3:
				case MashaAnimationType.MashaSad4:

					break;
				case MashaAnimationType.MashaIdle1:

					break;
				case MashaAnimationType.MashaFunny1:
				case MashaAnimationType.MashaFunny2:
				case MashaAnimationType.MashaFunny3:
				case MashaAnimationType.MashaFunny4:

					break;
				case MashaAnimationType.MashaIdle2:
				case MashaAnimationType.MashaIdle3:
				case MashaAnimationType.MashaIdle4:
					// Only the MashaIdle2-4 cases have an effect: they play the idle sound once.
					SoundManager.Instance.PlaySound("idle", false, false, false, 1f);

					break;
			}

			playingAnimationType = mashaAnimationType;
		}

		public void PlayAnimation(MashaAnimationType mashaAnimationType, float delayTime)
		{
			// Requests are dropped, not queued, while another is in progress or the cooldown runs.
			if (!canPlayNewAnimation || !canPlayNewAnimationTimer.IfReady())
			{
				return;
			}

			// A None request keeps the gate open, unlike any real animation.
			if (mashaAnimationType == MashaAnimationType.None)
			{
				canPlayNewAnimation = true;
			}
			else
			{
				canPlayNewAnimation = false;
			}

			delayBeforePlayTimer = new BRITETIX_Timer().Wait(delayTime);

			this.mashaAnimationType = mashaAnimationType;
		}

		public void PlayRandomFunnyAnimation(float delayTime)
		{
			MashaAnimationType[] possibleTypes = new MashaAnimationType[] { MashaAnimationType.MashaFunny1, MashaAnimationType.MashaFunny2, MashaAnimationType.MashaFunny3 };

			// Random.Range with ints excludes the maximum, so every index of the array can be
			// drawn.
			PlayAnimation(possibleTypes[Random.Range(0, possibleTypes.Length)], delayTime);
		}

		public void PlayRandomSadAnimation(float delayTime)
		{
			MashaAnimationType[] possibleTypes = new MashaAnimationType[] { MashaAnimationType.MashaSad1, MashaAnimationType.MashaSad2, MashaAnimationType.MashaSad3, MashaAnimationType.MashaSad4 };

			PlayAnimation(possibleTypes[Random.Range(0, possibleTypes.Length)], delayTime);
		}

		public void PlayRandomIdleAnimation(float delayTime)
		{
			MashaAnimationType[] possibleTypes = new MashaAnimationType[] { MashaAnimationType.MashaIdle4, MashaAnimationType.MashaIdle2, MashaAnimationType.MashaIdle3 };

			PlayAnimation(possibleTypes[Random.Range(0, possibleTypes.Length)], delayTime);
		}

		public void ResetIdleAnimationTimer()
		{
			// Only pushes the timer back up to playIdleAnimationDelay: with 5 s left it becomes 8
			// s, and with 15 s left after a 20 s re-arm it is unchanged.
			if (playIdleAnimationTimer.GetLeftTimeInS() < playIdleAnimationDelay)
			{
				playIdleAnimationTimer.Wait(playIdleAnimationDelay);
			}
		}
	}
}
