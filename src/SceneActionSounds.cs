/*
 * Serializable record of sound ids for one named scene action, split into voice, voice-effect and
 * effect lists, with a helper that picks a random id from a chosen list.
 */
using UnityEngine;

[System.Serializable]
public class SceneActionSounds
{
	public enum TActionSoundType
	{
		Voice,
		SfxVoice,
		Sfx,
	}

	public string ActionName;
	public int[] VoiceIds;
	public bool IsVoiceSequence;
	public int[] SfxVoice;
	public int[] Sfx;

	public string GetActionName
	{
		get { return ActionName; }
	}

	public int[] getVoiceIds
	{
		get { return VoiceIds; }
	}

	public int[] getSfxVoice
	{
		// Empty SfxVoice and Sfx arrays are reported as null, while getVoiceIds returns its array
		// as it is.
		get { return SfxVoice.Length < 1 ? null : SfxVoice; }
	}

	public int[] getSfx
	{
		get { return Sfx.Length < 1 ? null : Sfx; }
	}

	public bool getIsVoiceSequence
	{
		get { return IsVoiceSequence; }
	}

	/// <summary>
	/// Picks uniformly using Random.Range's exclusive upper bound: for three ids, Range(0, 3) gives
	/// index 0, 1 or 2. An empty array yields 0.
	/// </summary>
	public int GetRandomActionId(TActionSoundType type)
	{
		switch (type)
		{
			case TActionSoundType.Voice:
				return VoiceIds.Length > 0 ? VoiceIds[Random.Range(0, VoiceIds.Length)] : 0;
			case TActionSoundType.SfxVoice:
				return SfxVoice.Length > 0 ? SfxVoice[Random.Range(0, SfxVoice.Length)] : 0;
			case TActionSoundType.Sfx:
				return Sfx.Length > 0 ? Sfx[Random.Range(0, Sfx.Length)] : 0;
		}

		return 0;
	}
}
