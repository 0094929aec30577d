/*
 * An asset holding animation entries; GetRandomAnimation picks one uniformly, or returns null when
 * none exist.
 */
using UnityEngine;

namespace Project.Animations
{
	public class AnimationInfoPack : ScriptableObject 
	{
		public AnimationInfo[] Animations;


		public AnimationInfo GetRandomAnimation()
		{
			if (this.Animations.Length == 0) return null;
			int i = Random.Range(0, this.Animations.Length);
			return this.Animations[i];
		}
	}
}
