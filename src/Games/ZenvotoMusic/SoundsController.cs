/*
 * Holds a table of named sound events and two AudioSources, the minus and plus tracks, which
 * GameManager reaches through ObjectRefernces.soundsController. SoundPlay looks up a clip by event
 * name, choosing the Russian variant when the loaded language is "ru", and plays it on the given
 * source. SoundPause and SetVolume act on whichever source the caller passes.
 */
using System;
using UnityEngine;

namespace Games.ZenvotoMusic
{
    public class SoundsController : MonoBehaviour
    {
        [Serializable]
        public class EventsWithSounds
        {
            public string eventName;
            public AudioClip audioClip;
            public AudioClip ruAudioClip;

            /// <summary>
            /// Picks ruAudioClip only when SmartLocalization reports "ru"; every other language
            /// gets audioClip.
            /// </summary>
            public AudioClip LocalizedAudioClip
            {
                get
                {
                    AudioClip res;
                    switch (SmartLocalization.LanguageManager.Instance.LoadedLanguage)
                    {
                        case "ru":
                            res = ruAudioClip;
                            break;
                        default:
                            res = audioClip;
                            break;
                    }
                    // An unassigned choice falls back to the other clip, so an event with only one
                    // clip plays it in any language; it is null only when both are empty.
                    if (res == null) res = audioClip;
                    if (res == null) res = ruAudioClip;
                    return res;
                }
            }
        }

        [SerializeField] private EventsWithSounds[] eventsWithSounds;
        [SerializeField] private AudioSource minusAudioSource;
        [SerializeField] private AudioSource plusAudioSource;

        private void Awake()
        {
            ObjectRefernces.soundsController = this;

            // Replaces the serialized minusAudioSource with the AudioSource on this GameObject;
            // plusAudioSource keeps its Inspector value.
            minusAudioSource = GetComponent<AudioSource>();
        }

        private void Start()
        {
        }

        /// <summary>
        /// Get audio clip from eventWithSounds.
        /// </summary>
        /// <param name="eventName"></param>
        /// <returns></returns>
        public AudioClip GetAudioClip(string eventName)
        {
            // A linear search where the first matching name wins; an unknown name returns null,
            // and SoundPlay then assigns a null clip.
            foreach (var val in eventsWithSounds)
            {
                if (val.eventName.Equals(eventName))
                {
                    return val.LocalizedAudioClip;
                }
            }

            return null;
        }

        public void SetVolume(AudioSource audioSource, float value)
        {
            audioSource.volume = value;
        }

        /// <summary>
        /// Get AudioSource.
        /// </summary>
        /// <returns></returns>
        public AudioSource GetAudioSource()
        {
            return minusAudioSource;
        }

        public AudioSource GetPlusAudioSource()
        {
            return plusAudioSource;
        }

        /// <summary>
        /// Play onerequest audio.
        /// </summary>
        /// <param name="audioSource"></param>
        /// <param name="eventName"></param>
        public void SoundPlay(AudioSource audioSource, string eventName)
        {
            if (audioSource == null)
                return;

            audioSource.clip = GetAudioClip(eventName);
            audioSource.Play();
        }

        /// <summary>
        /// Pause sound.
        /// </summary>
        /// <param name="audioSource"></param>
        /// <param name="pause"></param>
        public void SoundPause(AudioSource audioSource, bool pause)
        {
            if (audioSource == null)
                return;
            // With pause false this calls Play, which GameManager uses to continue both tracks
            // after a countdown.
            if (pause)
                audioSource.Pause();
            else
                audioSource.Play();
        }
    }
}
