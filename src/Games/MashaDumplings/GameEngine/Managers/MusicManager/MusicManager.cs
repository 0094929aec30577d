/*
 * Plays sounds through a growing pool of AudioSource components that are added to the game
 * engine's GameObject. A source that is not playing is reused, and a new one is added only when
 * all of them are busy. Clips come from MusicSettings, which is fetched in InitializeInherit, so
 * that must run before any play or stop call. Stopping one sound finds a source by its clip.
 * Stopping everything pauses the background music instead of stopping it. Destroy removes every
 * source in the pool.
 */
using System.Collections.Generic;
using System.Linq;
using Games.MashaDumplings.Managers.MusicManager.Settings;
using Games.MashaBerries.Types;
using UnityEngine;

namespace Games.MashaDumplings.GameEngine.Managers.MusicManager {
  public class MusicManager : ManagerBase {

    private MusicSettings musicSettings;
    /// <summary>
    /// Sources are only ever added here, never removed, until DestroyInherit destroys them all.
    /// </summary>
    private List<AudioSource> audioSources;
    
    protected override void InitializeInherit(GameEngineToken token) {
      audioSources = new List<AudioSource>();
      musicSettings = GameEngine.GetInstance().GetSettings<MusicSettings>();
    }

    protected override void StartInherit(GameEngineToken token) {
    }

    protected override void UpdateInherit(GameEngineToken token) {
    }

    protected override void FixedUpdateInherit(GameEngineToken token) {
    }

    protected override void DestroyInherit(GameEngineToken token) {
      foreach (var audioSource in audioSources) Object.Destroy(audioSource);
    }

    public void PlayMashaSoundAudioClip(MashaAnimationType mashaAnimationType) {
      var audioClip = musicSettings.GetMashaSoundAudioClip(mashaAnimationType);
      var audioSource = GetAudioSource();
      audioSource.clip = audioClip;
      audioSource.loop = false;
      audioSource.Play();
    }

    public void AudioPlay(MusicType musicType, bool loop) {
      var audioClip = musicSettings.GetAudioClip(musicType);
      var audioSource = GetAudioSource();
      audioSource.clip = audioClip;
      audioSource.loop = loop;
      audioSource.Play();
    }

    public void AudioStop(MusicType musicType) {
      var audioClip = musicSettings.GetAudioClip(musicType);
      // If no source holds this clip, the lookup yields null and nothing is stopped.
      var audioSource = audioSources.FirstOrDefault(source => source.clip == audioClip);
      if (audioSource) audioSource.Stop();
    }

    public void AudioStopAll() {
      var backgroundAudioClip = musicSettings.GetAudioClip(MusicType.BackgroundMusic);
      foreach (var audioSource in audioSources)
        if (audioSource.isPlaying) {
          if (audioSource.clip == backgroundAudioClip) {
            // Pause keeps the background track's playback position, while Stop would lose it. A
            // paused source reports isPlaying as false, so GetAudioSource may later hand it out
            // and replace its clip.
            audioSource.Pause();
          } else {
            audioSource.Stop();
          }
        }
    }

    private AudioSource GetAudioSource() {
      // Say there are three sources and only the second is idle: the second is returned and keeps
      // its slot in the list.
      foreach (var audioSource in audioSources) if (!audioSource.isPlaying) return audioSource;
      var newAudioSource = GameEngine.GetInstance().GetGameObject().AddComponent<AudioSource>();
      audioSources.Add(newAudioSource);
      return newAudioSource;
    }
  }
}
