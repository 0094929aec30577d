/*
 * Turns any object entering the goal trigger into a Goal event carrying its PuckController type,
 * then plays a score sound. Unless the object is a snowball, it is destroyed after 0.03 s. The
 * goal flag ignores further entries until that object no longer exists.
 */
using UnityEngine;

namespace Games.MashaHockey
{
    public class GateController : MonoBehaviour
    {
        public delegate void GateEvents(PuckController.TypeObject typeObject);
        public      event     GateEvents  Goal;
        private     AudioSource audioSource;
        private     SoundController soundController;
        private GameObject puck;
        private bool goal;

        private void Awake()
        {
            audioSource = GetComponent<AudioSource>();

        }
        void Start()
        {
            soundController = ObjectRiferences.soundController;
        }
        void Update()
        {
            // Unity's == null is true once the object is destroyed, so the gate re-arms only after
            // the puck or snowball is gone.
            if (puck == null && goal) 
                goal = false;
        }
        private void OnTriggerEnter(Collider col)
        {
            if (goal) return;
            PuckController.TypeObject t = col.GetComponent<PuckController>().GetTypeObject();
            if (Goal != null)
            // Вызываем метод для обработки события 'Goal'
                Goal(t);
            puck = col.gameObject;
            if (!t.Equals(PuckController.TypeObject.SNOWBALL))
            {
                SoundManager.Instance.PlaySound("puckScore", false, false, false, 0.25f);
                Destroy(puck, 0.03f);
            }
            else
            {
                SoundManager.Instance.PlaySound("snowballScore", false, false, false, 1f);
            }

            goal = true;
        }


    }

}
