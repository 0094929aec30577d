/*
 * Implements IAvatarModel over a Spine SkeletonAnimation. Awake finds and resets the skeleton.
 * Start hooks the animation state's Start, Complete and End events, which toggle _animating.
 * AnimateModel picks the loop setting so the animation runs about as long as the voice clip. The
 * Complete handler clears the animation once enough loops have played, which lets End mark the
 * model idle again.
 */
using System;
using UnityEngine;

using Spine;

namespace Project.Avatars
{
	public class SpineAvatarModel : MonoBehaviour, IAvatarModel
	{
		void Awake()
		{
			_skeletonAnim = GetComponentInChildren<SkeletonAnimation>();
			_skeletonAnim.Reset();
		}

		void Start()
		{
			_state = _skeletonAnim.state;

			_state.Start += animStartHandle;
			_state.Complete += animCompleteHandle;
			_state.End += animEndHandle;
		}

		void OnDestroy()
		{
			// Any exception from unsubscribing, such as _state never having been set because Start
			// did not run, is swallowed.
			try
			{
				_state.Start -= animStartHandle;
				_state.Complete -= animCompleteHandle;
				_state.End -= animEndHandle;

				_state = null;
			}
			catch(Exception)
			{
			}
		}


		#region IAvatarModel implementation

		public void AnimateModel(string animationName, AudioClip soundClip)
		{
			internalAnimate(animationName, soundClip);
		}

		public bool IsAnimating()
		{
			// Reports busy until Start has captured the state, so controllers treat the model as
			// unavailable before then.
			return _animating || _state == null;
		}

		#endregion

		//=============================================
		private bool _animating = false;
		
		private SkeletonAnimation _skeletonAnim;
		private Spine.AnimationState _state;
		private int _playLoopCount = 0;
		//=============================================
		private void internalAnimate(string animationName, AudioClip soundClip)
		{
			if ( _skeletonAnim == null )
			{
				return;
			}

			if ( _state == null )
			{
				return;
			}

			if ( _animating )
			{
				return;
			}
			
			_playLoopCount = 0;
			
			if ( soundClip != null )
			{
				// Example: a 6 s clip over a 2 s animation gives 3 loops; a 0.8 s clip gives
				// RoundToInt(0.4) = 0, so the animation plays once without looping. The clip
				// itself is only measured here, not played.
				_playLoopCount = Mathf.RoundToInt( soundClip.length / _state.Data.SkeletonData.FindAnimation(animationName).duration );
			}
			
			_skeletonAnim.loop = _playLoopCount > 0;
			// Setting AnimationName starts the animation; _animating becomes true only when the
			// state raises Start.
			_skeletonAnim.AnimationName = animationName;
		}

		//=============================================
		//=============================================
		private void animStartHandle(Spine.AnimationState state, int trackIndex)
		{
			_animating = true;
		}
		
		private void animEndHandle(Spine.AnimationState state, int trackIndex)
		{
			_animating = false;
		}
		
		private void animCompleteHandle(Spine.AnimationState state, int trackIndex, int loopCount)
		{
			// Once Spine's loop count reaches the target, looping is switched off and the
			// animation cleared. With 0 the first completion ends it.
			if ( loopCount >= _playLoopCount )
			{
				_skeletonAnim.loop = false;
				_skeletonAnim.AnimationName = null;
			}
		}
	}
}
