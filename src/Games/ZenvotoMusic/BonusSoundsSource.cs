/*
 * Registers itself in Awake as the shared bonus sound source and takes the shared sounds
 * controller in Start. BonusPlaySound therefore needs Start to have run, and forwards the event
 * name with this object's AudioSource.
 */
using UnityEngine;

namespace Games.ZenvotoMusic
{
    public class BonusSoundsSource : MonoBehaviour
    {
        private AudioSource audioSource;
        private SoundsController soundController;
        
        private void Awake()
        {
            audioSource = GetComponent<AudioSource>();
            ObjectRefernces.bonusSoundsSource = this;
        }
        void Start()
        {
            soundController = ObjectRefernces.soundsController;
        }


        public void BonusPlaySound(string nameEvent)
        {
            soundController.SoundPlay(audioSource,nameEvent);
        }
    }
}
