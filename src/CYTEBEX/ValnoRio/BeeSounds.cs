/*
 * Plays a honey clip on one AudioSource; Awake publishes the last-awakened component as Instance.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class BeeSounds : MonoBehaviour
    {
        public static BeeSounds Instance;
        public AudioSource Audio;
        public AudioClip EatHoneySound;

        public void Awake()
        {
            Instance = this;
        }

        public void PlayHoneySound()
        {
            // Calls made during playback are dropped, not queued.
            if (!Audio.isPlaying)
            {
                Audio.clip = EatHoneySound;
                Audio.Play();
            }
        }
    }
}
