using UnityEngine;

namespace Games.MashaHockey
{
    /// <summary>
    /// Groug event and audiosourse
    /// </summary>
    [System.Serializable]
    public class EventsWithSounds
    {
        public string eventName;
        public AudioClip audioClip;
    }

    /// <summary>
    /// Group random event/audiosource
    /// </summary>
    [System.Serializable]
    public class RandomEventsWithSounds
    {
        public string eventName; //event name
        public AudioClip[] audioClip; //audio clip try to play event
    }

    /// <summary>
    /// Registers itself as the walls sound source, with its own AudioSource, and uses the shared
    /// sound controller.
    /// </summary>
    public class WallsSoundController : MonoBehaviour
    {
        /// <summary>
        /// AUdiosource assambled on thiz gameobj
        /// </summary>
        private AudioSource audioSource;

        /// <summary>
        /// General soundc controller
        /// </summary>
        private SoundController soundController;

        void Awake()
        {
            // Needs an AudioSource on the same GameObject; without one this stays null.
            audioSource = GetComponent<AudioSource>(); //get audiosource
            ObjectRiferences.wallsSoundController = this; //set object reference
        }

        void Start()
        {
            // Taken in Start because the general sound controller registers its reference during
            // Awake, which may run after this Awake.
            soundController = ObjectRiferences.soundController; //get general sound controller
        }

    }

    /// <summary>
    /// General sound controller of the scene: holds the clips bound to event names and registers
    /// itself in Awake, so the other sound sources find it in their Start.
    /// </summary>
    public class SoundController : MonoBehaviour
    {
        [SerializeField] private EventsWithSounds[] eventsWithSounds; //clips by event
        [SerializeField] private RandomEventsWithSounds[] randomEventsWithSounds; //random clips by event

        void Awake()
        {
            ObjectRiferences.soundController = this; //set object reference
        }
    }
}
