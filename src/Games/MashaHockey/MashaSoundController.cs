/*
 * Registers itself in ObjectRiferences on Awake and reads the shared sound controller in Start,
 * after scene Awake calls have registered their references.
 */
using UnityEngine;

namespace Games.MashaHockey
{
    public class MashaSoundController : MonoBehaviour
    {
        AudioSource audioSource;
        SoundController soundController;

        private void Awake()
        {
            audioSource = GetComponent<AudioSource>();
            ObjectRiferences.mashaSoundController = this;
        }

        private void Start()
        {
            soundController = ObjectRiferences.soundController;
        }
    }
}
