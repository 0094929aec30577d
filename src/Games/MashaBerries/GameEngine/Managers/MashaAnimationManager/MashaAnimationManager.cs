/*
 * Drives the character's Spine skeleton animation and its sounds, using one-shot timers to pace
 * requests. The public PlayAnimation accepts a request only when the gate flag is open and the
 * cooldown timer is ready, and stores it with a delay timer. UpdateInherit fires that stored
 * request through the private PlayAnimation, which swaps the skeleton's animation, plays a
 * matching sound and listens for Spine's End event. The End handler reopens the gate, re-arms the
 * cooldown and idle timers and may fall back to a looping MashaIdle1. Separately,
 * FixedUpdateInherit requests a random idle whenever the idle timer comes due.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using Games.MashaBerries.Core;
using Games.MashaBerries.Managers.MashaAnimationManager.Settings;
using Games.MashaBerries.Types;

namespace Games.MashaBerries.GameEngine.Managers.MashaAnimationManager
{
	public class MashaAnimationManager : ManagerBase
	{
		private SkeletonAnimation mashaSkeletonAnimation;
		private Games.MashaBerries.GameEngine.Managers.MusicManager.MusicManager musicManager;
		private Games.MashaBerries.Managers.MashaAnimationManager.Settings.MashaAnimationSettings mashaAnimationSettings;

		/// <summary>
		/// Non-null only while a delayed request waits; it is cleared before the animation starts
		/// so the request fires once.
		/// </summary>
		private Games.MashaBerries.Core.BRITETIX_Timer delayBeforePlayTimer;
		/// <summary>
		/// Type stored by the public PlayAnimation for the pending delayed start.
		/// </summary>
		private Games.MashaBerries.Types.MashaAnimationType mashaAnimationType;
		private Games.MashaBerries.Types.MashaAnimationType playingAnimationType;
		private Games.MashaBerries.Types.MashaAnimationType nextAnimationType;

		private Games.MashaBerries.Core.BRITETIX_Timer playIdleAnimationTimer;
		private float playIdleAnimationDelay;

		/// <summary>
		/// Closed by an accepted public request and reopened by the End handler; together with
		/// canPlayNewAnimationTimer it decides whether public requests are dropped.
		/// </summary>
		private bool canPlayNewAnimation;
		/// <summary>
		/// True when the running animation was started as an interruption; the End handler then
		/// skips the idle fallback.
		/// </summary>
		private bool interuptedAnimation;
		private Games.MashaBerries.Core.BRITETIX_Timer canPlayNewAnimationTimer;
		private float playNewAnimationDelay;

		/// <summary>
		/// Defaults set here are a 3 s cooldown after an animation ends and an 8 s wait before an
		/// automatic idle.
		/// </summary>
		protected override void InitializeInherit(GameEngineToken token)
		{
			this.mashaSkeletonAnimation = GameEngine.GetInstance().GetMashaSkeletonAnimation();
			this.musicManager = GameEngine.GetInstance().GetManager<Games.MashaBerries.GameEngine.Managers.MusicManager.MusicManager>();
			this.mashaAnimationSettings = GameEngine.GetInstance().GetSettings<Games.MashaBerries.Managers.MashaAnimationManager.Settings.MashaAnimationSettings>();

			this.canPlayNewAnimation = true;
			this.canPlayNewAnimationTimer = new Games.MashaBerries.Core.BRITETIX_Timer();
			this.playNewAnimationDelay = 3.0f;

			this.playIdleAnimationDelay = 8.0f;
			this.playIdleAnimationTimer = new Games.MashaBerries.Core.BRITETIX_Timer();

			this.interuptedAnimation = false;

			this.playIdleAnimationTimer.Wait(this.playIdleAnimationDelay);
		}

		protected override void StartInherit(GameEngineToken token)
		{
			// Wait(0) arms the cooldown with no delay so the first public request is not held
			// back.
			this.canPlayNewAnimationTimer.Wait(0);

			this.playIdleAnimationTimer.Wait(this.playIdleAnimationDelay);
			// Starts the looping base idle flagged as an interruption, so when its End event fires
			// the handler does not start another idle.
			this.PlayAnimation(MashaAnimationType.MashaIdle1, true, true);
		}

		protected override void UpdateInherit(GameEngineToken token)
		{
			// Polled each frame; once the delay timer is ready the stored type starts as a
			// non-looping interruption.
			if (this.delayBeforePlayTimer != null && this.delayBeforePlayTimer.IfReady())
			{
				this.delayBeforePlayTimer = null;
				this.PlayAnimation(this.mashaAnimationType, false, true);
			}
		}

		protected override void FixedUpdateInherit(GameEngineToken token)
		{
			// Re-armed to 20 s here, longer than the 8 s used elsewhere; the random idle still
			// goes through the public gate and is dropped while another animation holds it.
			if (this.playIdleAnimationTimer.IfReady())
			{
				this.playIdleAnimationTimer.Wait(20);
				this.PlayRandomIdleAnimation(0);
			}
		}

		protected override void DestroyInherit(GameEngineToken token)
		{
			// Detaches the End handler added in PlayAnimation so the skeleton no longer calls into
			// this manager.
			this.mashaSkeletonAnimation.state.End -= this.ListenerUpdateComplete;
		}

		/// <summary>
		/// Pauses the cooldown and idle timers only; the delay timer of a pending request keeps
		/// running.
		/// </summary>
		public void PauseTimer()
		{
			this.canPlayNewAnimationTimer.Pause();
			this.playIdleAnimationTimer.Pause();
		}

		public void ResumeTimer()
		{
			this.canPlayNewAnimationTimer.Resume();
			this.playIdleAnimationTimer.Resume();
		}

		/// <summary>
		/// Runs on Spine's End event. If the finished animation was not an interruption and
		/// something was playing, the cooldown restarts at 3 s and MashaIdle1 loops again. In every
		/// case the idle timer restarts at 8 s and the gate reopens. Example: a sad animation
		/// accepted by the public method was started as an interruption, so when it ends only the 3
		/// s cooldown and the 8 s idle timer are armed, and the gate opens.
		/// </summary>
		private void ListenerUpdateComplete(Spine.AnimationState state, int trackindex)
		{
			if (this.interuptedAnimation == false && this.nextAnimationType == MashaAnimationType.None && this.playingAnimationType != MashaAnimationType.None)
			{
				this.canPlayNewAnimationTimer.Wait(this.playNewAnimationDelay);
			}
			else if (this.nextAnimationType != MashaAnimationType.None)
			{
				this.canPlayNewAnimationTimer.Wait(this.playNewAnimationDelay);
			}

			this.playIdleAnimationTimer.Wait(this.playIdleAnimationDelay);

            if (this.interuptedAnimation == false && playingAnimationType != MashaAnimationType.None)
			{
				this.canPlayNewAnimationTimer.Wait(this.playNewAnimationDelay);
				this.playingAnimationType = MashaAnimationType.MashaIdle1;

				this.PlayAnimation(MashaAnimationType.MashaIdle1, true, false);
			}

			// Cleared after the branches so the next End event is judged by what PlayAnimation
			// sets next.
			this.interuptedAnimation = false;
			this.canPlayNewAnimation = true;
		}

		/// <summary>
		/// Starts an animation at once, bypassing the gate. Every type passed here needs an entry
		/// in MashaAnimationSettings, because animationName is read from the lookup result.
		/// </summary>
		private void PlayAnimation(Games.MashaBerries.Types.MashaAnimationType mashaAnimationType, bool loop, bool interuption)
		{
			var mashaAnimationSettingsHolder = this.mashaAnimationSettings.GetMashaAnimation(mashaAnimationType);

			this.nextAnimationType = mashaAnimationType;
			this.interuptedAnimation = interuption;

			this.mashaSkeletonAnimation.loop = loop;
			this.mashaSkeletonAnimation.AnimationName = mashaAnimationSettingsHolder.animationName;
			// The End handler is attached after Reset, on the state object the skeleton holds at
			// that point.
			this.mashaSkeletonAnimation.Reset();

			// Removing before adding keeps a single subscription however often this runs.
			this.mashaSkeletonAnimation.state.End -= this.ListenerUpdateComplete;
			this.mashaSkeletonAnimation.state.End += this.ListenerUpdateComplete;

			// Funny and sad types play a voice clip through MusicManager, idle types play the
			// shared idleAvatar sound, and any other type plays nothing.
			switch (mashaAnimationType)
			{
				case Games.MashaBerries.Types.MashaAnimationType.MashaFunny1:
				case Games.MashaBerries.Types.MashaAnimationType.MashaFunny2:
				case Games.MashaBerries.Types.MashaAnimationType.MashaFunny3:
				case Games.MashaBerries.Types.MashaAnimationType.MashaFunny4:
					this.musicManager.PlayMashaSoundAudioClip(mashaAnimationType);
					break;
				case Games.MashaBerries.Types.MashaAnimationType.MashaIdle1:
                    SoundManager.Instance.PlaySound("idleAvatar");
                    break;
				case Games.MashaBerries.Types.MashaAnimationType.MashaIdle2:
                    SoundManager.Instance.PlaySound("idleAvatar");
                    break;
				case Games.MashaBerries.Types.MashaAnimationType.MashaIdle3:
                    SoundManager.Instance.PlaySound("idleAvatar");
                    break;
				case Games.MashaBerries.Types.MashaAnimationType.MashaIdle4:
                    SoundManager.Instance.PlaySound("idleAvatar");
                    break;
				case Games.MashaBerries.Types.MashaAnimationType.MashaSad1:
				case Games.MashaBerries.Types.MashaAnimationType.MashaSad2:
				case Games.MashaBerries.Types.MashaAnimationType.MashaSad3:
				case Games.MashaBerries.Types.MashaAnimationType.MashaSad4:
					this.musicManager.PlayMashaSoundAudioClip(mashaAnimationType);
					break;
			}

			this.playingAnimationType = mashaAnimationType;
		}

		/// <summary>
		/// Public entry point: the request is dropped, not queued, unless the gate is open and the
		/// cooldown timer is ready. An accepted request closes the gate except for MashaIdle4, and
		/// it replaces any delayed start still pending. Example: PlayRandomSadAnimation(0.5f)
		/// during the idle loop starts a sad animation 0.5 s later; further requests are ignored
		/// until it ends and 3 s of cooldown pass.
		/// </summary>
		public void PlayAnimation(Games.MashaBerries.Types.MashaAnimationType mashaAnimationType, float delayTime)
		{
			if (this.canPlayNewAnimation == true && this.canPlayNewAnimationTimer.IfReady() == true)
			{
				if (mashaAnimationType == MashaAnimationType.MashaIdle4)
				{
					this.canPlayNewAnimation = true;
				}
				else
				{
					this.canPlayNewAnimation = false;
				}

				this.delayBeforePlayTimer = new Games.MashaBerries.Core.BRITETIX_Timer().Wait(delayTime);
				this.mashaAnimationType = mashaAnimationType;
			}
		}

		public void PlayRandomFunnyAnimation(float delayTime)
		{
			var values = new Games.MashaBerries.Types.MashaAnimationType[] {
			                                                               Games.MashaBerries.Types.MashaAnimationType.MashaFunny1,
			                                                               Games.MashaBerries.Types.MashaAnimationType.MashaFunny2,
			                                                               Games.MashaBerries.Types.MashaAnimationType.MashaFunny3
			};

			// Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
			// Length-1; MashaFunny4 is not in this pool.
			this.PlayAnimation(values[UnityEngine.Random.Range(0, values.Length)], delayTime);
		}

		public void PlayRandomSadAnimation(float delayTime)
		{
			var values = new Games.MashaBerries.Types.MashaAnimationType[] {
			                                                               Games.MashaBerries.Types.MashaAnimationType.MashaSad1,
			                                                               Games.MashaBerries.Types.MashaAnimationType.MashaSad2,
			                                                               Games.MashaBerries.Types.MashaAnimationType.MashaSad3,
			                                                               Games.MashaBerries.Types.MashaAnimationType.MashaSad4
			};

			this.PlayAnimation(values[UnityEngine.Random.Range(0, values.Length)], delayTime);
		}

		public void PlayRandomIdleAnimation(float delayTime)
		{
			// Only MashaIdle1 to MashaIdle3 are drawn here.
			var values = new Games.MashaBerries.Types.MashaAnimationType[] {
			                                                               Games.MashaBerries.Types.MashaAnimationType.MashaIdle1,
			                                                               Games.MashaBerries.Types.MashaAnimationType.MashaIdle2,
			                                                               Games.MashaBerries.Types.MashaAnimationType.MashaIdle3
			};

			this.PlayAnimation(values[UnityEngine.Random.Range(0, values.Length)], delayTime);
		}

		/// <summary>
		/// Only lengthens a shorter remaining wait back to 8 s: a wait with 3 s left becomes 8 s,
		/// while a wait with 15 s left of the 20 s set in FixedUpdateInherit stays as it is.
		/// </summary>
		public void ResetIdleAnimationTimer()
		{
			if (this.playIdleAnimationTimer.GetLeftTimeInS() < this.playIdleAnimationDelay)
			{
				this.playIdleAnimationTimer.Wait(this.playIdleAnimationDelay);
			}
		}
	}
}
