/*
 * Holds audio assigned in the inspector: MusicType-to-clip entries and twelve arrays of Masha
 * voice clips, four each for funny, sad and idle animations. GetAudioClip looks up a clip by
 * MusicType. GetMashaSoundAudioClip picks a random clip from the array that matches the animation
 * type. MusicManager calls both methods to get the clip it puts on an audio source before playing
 * or stopping it.
 */
using System.Linq;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.Managers.Settings;
using Games.MashaBerries.Types;
using UnityEngine;

namespace Games.MashaDumplings.Managers.MusicManager.Settings {
  public class MusicSettings : SettingsBase {

    /// <summary>
    /// Entries are searched in inspector order, so if two entries share a MusicType, only the first
    /// one is ever used.
    /// </summary>
    [SerializeField]
    private SoundSettings[] soundSettings;

    /// <summary>
    /// Each array serves exactly one MashaAnimationType; the mapping is the switch in
    /// GetMashaSoundAudioClip, not the numbering of the field names.
    /// </summary>
    [SerializeField]
    [Header("Funny Sounds")]
    private AudioClip[] mashaFunnySounds1;
    [SerializeField]
    private AudioClip[] mashaFunnySounds2;
    [SerializeField]
    private AudioClip[] mashaFunnySounds3;
    [SerializeField]
    private AudioClip[] mashaFunnySounds4;

    [Header("Sad Sounds")]
    [SerializeField]
    private AudioClip[] mashaSadSounds1;
    [SerializeField]
    private AudioClip[] mashaSadSounds2;
    [SerializeField]
    private AudioClip[] mashaSadSounds3;
    [SerializeField]
    private AudioClip[] mashaSadSounds4;

    [Header("Idle Sounds")]
    [SerializeField]
    private AudioClip[] mashaIdleSounds1;
    [SerializeField]
    private AudioClip[] mashaIdleSounds2;
    [SerializeField]
    private AudioClip[] mashaIdleSounds3;
    [SerializeField]
    private AudioClip[] mashaIdleSounds4;

    protected override void InitializeInherit(GameEngineToken token) {
    }
     
    public AudioClip GetAudioClip(MusicType musicType) {
      // If no entry matches, the method returns null, and MusicManager then plays or compares
      // against a null clip.
      var setting = soundSettings.FirstOrDefault(soundSetting => soundSetting.musicType == musicType);
      return setting != null ? setting.audio : null;
    }

    public AudioClip GetMashaSoundAudioClip(MashaAnimationType mashaAnimationType) {
      switch (mashaAnimationType) {
        // The integer overload of Random.Range excludes its upper bound. A three-clip array
        // therefore gives index 0, 1 or 2. An empty array gives Range(0, 0), which is 0, and the
        // lookup throws IndexOutOfRangeException.
        case MashaAnimationType.MashaFunny1: return mashaFunnySounds1[Random.Range(0, mashaFunnySounds1.Length)];
        case MashaAnimationType.MashaFunny2: return mashaFunnySounds2[Random.Range(0, mashaFunnySounds2.Length)];
        case MashaAnimationType.MashaFunny3: return mashaFunnySounds3[Random.Range(0, mashaFunnySounds3.Length)];
        case MashaAnimationType.MashaFunny4: return mashaFunnySounds4[Random.Range(0, mashaFunnySounds4.Length)];
        case MashaAnimationType.MashaIdle1: return mashaIdleSounds1[Random.Range(0, mashaIdleSounds1.Length)];
        case MashaAnimationType.MashaIdle2: return mashaIdleSounds2[Random.Range(0, mashaIdleSounds2.Length)];
        case MashaAnimationType.MashaIdle3: return mashaIdleSounds3[Random.Range(0, mashaIdleSounds3.Length)];
        case MashaAnimationType.MashaIdle4: return mashaIdleSounds4[Random.Range(0, mashaIdleSounds4.Length)];
        case MashaAnimationType.MashaSad1: return mashaSadSounds1[Random.Range(0, mashaSadSounds1.Length)];
        case MashaAnimationType.MashaSad2: return mashaSadSounds2[Random.Range(0, mashaSadSounds2.Length)];
        case MashaAnimationType.MashaSad3: return mashaSadSounds3[Random.Range(0, mashaSadSounds3.Length)];
        case MashaAnimationType.MashaSad4: return mashaSadSounds4[Random.Range(0, mashaSadSounds4.Length)];
        // Any other animation type has no clip, so the caller gets null.
        default: return null;
      }
    }

    /// <summary>
    /// Marked Serializable so that Unity stores and edits these entries as elements of the
    /// soundSettings array.
    /// </summary>
    [System.Serializable]
    private class SoundSettings {
      [SerializeField] internal string caption;
      [SerializeField] internal MusicType musicType;
      [SerializeField] internal AudioClip audio;
    }
  }
}
