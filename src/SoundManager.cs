using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the clips that the actions table gives an action name: a voice (one at a time, or the
/// whole sequence), a voice-like effect and an effect. Sound and music switches are kept in
/// PlayerPrefs; music is every looping source in the scene.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private const string SoundMuteKey = "SoundManager_soundMute";
	private const string MusicMuteKey = "SoundManager_musicMute";

	private static SoundManager _instance;

	[SerializeField]
	private SceneActionSounds[] actionSounds = new SceneActionSounds[0];

	/// <summary>
	/// The clips that the ids of the actions table point at.
	/// </summary>
	[SerializeField]
	private AudioClip[] clips = new AudioClip[0];

	private AudioSource _voiceSource;
	private AudioSource _sfxSource;
	private readonly List<AudioSource> _mutedByAll = new List<AudioSource>();
	private bool _allMuted;

	/// <summary>
	/// The scene's SoundManager, or the object named "SoundManager", made on first use when the
	/// scene has none; one made so has no table and gives way to a scene's own.
	/// </summary>
	public static SoundManager Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = GameObject.Find("SoundManager");
				_instance = go != null ? go.GetComponent<SoundManager>() : null;
				if (_instance == null)
				{
					go = new GameObject("SoundManager");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<SoundManager>();
				}
			}
			return _instance;
		}
	}

	public bool SoundMute
	{
		get { return PlayerPrefs.GetInt(SoundMuteKey, 0) == 1; }
	}

	public bool MusicMute
	{
		get { return PlayerPrefs.GetInt(MusicMuteKey, 0) == 1; }
	}

	private void Awake()
	{
		if (_instance == null || _instance.actionSounds.Length == 0)
			_instance = this;
		_voiceSource = gameObject.AddComponent<AudioSource>();
		_voiceSource.playOnAwake = false;
		_sfxSource = gameObject.AddComponent<AudioSource>();
		_sfxSource.playOnAwake = false;
	}

	private void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	private void LateUpdate()
	{
		// Music sources made since the last switch follow it too.
		if (!_allMuted)
			ApplyMusicMute();
	}

	/// <summary>
	/// stopPrevious stops the voice that is playing; overlap plays the voice over it instead of in
	/// its place; ignoreMute plays even while sound is switched off.
	/// </summary>
	public void PlaySound(string actionName, bool stopPrevious = false, bool overlap = false, bool ignoreMute = false, float volume = 1f)
	{
		if (SoundMute && !ignoreMute)
			return;

		SceneActionSounds action = FindAction(actionName);
		if (action == null)
		{
			Debug.LogWarning("SoundManager: no sounds for action " + actionName);
			return;
		}

		if (stopPrevious)
		{
			StopAllCoroutines();
			_voiceSource.Stop();
		}

		if (action.getVoiceIds != null && action.getVoiceIds.Length > 0)
		{
			if (action.getIsVoiceSequence)
				StartCoroutine(PlaySequence(action.getVoiceIds, volume));
			else
				PlayVoice(GetClip(action.GetRandomActionId(SceneActionSounds.TActionSoundType.Voice)), overlap, volume);
		}
		if (action.getSfxVoice != null)
			PlayEffect(GetClip(action.GetRandomActionId(SceneActionSounds.TActionSoundType.SfxVoice)), volume);
		if (action.getSfx != null)
			PlayEffect(GetClip(action.GetRandomActionId(SceneActionSounds.TActionSoundType.Sfx)), volume);
	}

	public void MuteSound(bool mute)
	{
		PlayerPrefs.SetInt(SoundMuteKey, mute ? 1 : 0);
		PlayerPrefs.Save();
		_voiceSource.mute = mute || _allMuted;
		_sfxSource.mute = mute || _allMuted;
	}

	public void MuteMusic(bool mute)
	{
		PlayerPrefs.SetInt(MusicMuteKey, mute ? 1 : 0);
		PlayerPrefs.Save();
		ApplyMusicMute();
	}

	/// <summary>
	/// Mutes every source in the scene (while an ad shows); unmuting gives back the switches' state.
	/// </summary>
	public void MuteAllSources(bool mute)
	{
		_allMuted = mute;
		if (mute)
		{
			foreach (AudioSource source in FindObjectsOfType<AudioSource>())
			{
				if (!source.mute)
				{
					source.mute = true;
					_mutedByAll.Add(source);
				}
			}
			return;
		}
		foreach (AudioSource source in _mutedByAll)
		{
			if (source != null)
				source.mute = false;
		}
		_mutedByAll.Clear();
		MuteSound(SoundMute);
		ApplyMusicMute();
	}

	private void ApplyMusicMute()
	{
		bool mute = MusicMute;
		foreach (AudioSource source in FindObjectsOfType<AudioSource>())
		{
			if (source.loop)
				source.mute = mute;
		}
	}

	private SceneActionSounds FindAction(string actionName)
	{
		foreach (SceneActionSounds action in actionSounds)
		{
			if (action != null && action.GetActionName == actionName)
				return action;
		}
		return null;
	}

	private AudioClip GetClip(int id)
	{
		return id >= 0 && id < clips.Length ? clips[id] : null;
	}

	private void PlayVoice(AudioClip clip, bool overlap, float volume)
	{
		if (clip == null)
			return;
		if (overlap)
		{
			_sfxSource.PlayOneShot(clip, volume);
			return;
		}
		_voiceSource.clip = clip;
		_voiceSource.volume = volume;
		_voiceSource.Play();
	}

	private void PlayEffect(AudioClip clip, float volume)
	{
		if (clip != null)
			_sfxSource.PlayOneShot(clip, volume);
	}

	private IEnumerator PlaySequence(int[] ids, float volume)
	{
		foreach (int id in ids)
		{
			AudioClip clip = GetClip(id);
			if (clip == null)
				continue;
			PlayVoice(clip, false, volume);
			yield return new WaitForSeconds(clip.length);
		}
	}
}
