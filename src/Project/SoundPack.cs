using System.Collections.Generic;
using UnityEngine;

namespace Project
{
	/// <summary>
	/// A set of clips; each call gives a random one, or null when the set is empty.
	/// </summary>
	public class SoundPack : ISoundProvider
	{
		private readonly List<AudioClip> _clips = new List<AudioClip>();

		public void AddRange(IEnumerable<AudioClip> clips)
		{
			_clips.AddRange(clips);
		}

		public AudioClip GetSound()
		{
			return _clips.Count > 0 ? _clips[Random.Range(0, _clips.Count)] : null;
		}
	}

	/// <summary>
	/// A set of providers; each call asks a random one.
	/// </summary>
	public class SoundProviderPack : ISoundProvider
	{
		private readonly List<ISoundProvider> _providers = new List<ISoundProvider>();

		public void Add(ISoundProvider provider)
		{
			_providers.Add(provider);
		}

		public AudioClip GetSound()
		{
			return _providers.Count > 0 ? _providers[Random.Range(0, _providers.Count)].GetSound() : null;
		}
	}
}
