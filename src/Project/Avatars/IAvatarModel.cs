/*
 * Interface that plays a named animation with an AudioClip and reports IsAnimating.
 */
using UnityEngine;

namespace Project.Avatars
{
	public interface IAvatarModel
	{
		bool IsAnimating();
		void AnimateModel(string animationName, AudioClip soundClip);
	}
}
