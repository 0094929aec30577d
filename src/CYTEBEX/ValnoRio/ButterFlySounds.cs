/*
 * Exposes two audio sources through a static Instance that each Awake overwrites with the most
 * recently awakened component.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio {
    public class ButterFlySounds : MonoBehaviour {
        public static ButterFlySounds Instance;

        public AudioSource Audio, FlyAudio;

        // Use this for initialization
        public void Awake () {
            Instance = this;
        }
    }
}
