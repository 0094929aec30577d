using UnityEngine;

namespace Project.Animations
{
	[System.Serializable]
	public class AnimationInfo
	{
		///<summary>
		/// Название анимации
		///</summary>
		[Tooltip("Название анимации")]
		public string AnimationName;

		/// <summary>
		/// Список звуков соответствующих этой анимации
		/// </summary>
		[Tooltip("Список звуков соответствующих этой анимации")]
		public AudioClip[] Sounds;

		

		/// <summary>
		/// Random.Range with ints excludes the upper bound, so every index from 0 to Length - 1 can
		/// come out. An empty array gives null.
		/// </summary>
		public AudioClip GetRandomSound()
		{
			if (Sounds.Length==0) return null;
			int i = Random.Range(0, Sounds.Length);
			return Sounds[i];
		}
	}
}
