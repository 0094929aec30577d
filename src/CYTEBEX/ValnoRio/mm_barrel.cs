/*
 * Singleton honey barrel whose honey sprite sinks one unit per landed bee. addBee raises the
 * count, and Update eases the honey toward its start position lowered by that count, moving a 1.1
 * × delta-time fraction of the gap each frame.
 */
using UnityEngine;


namespace CYTEBEX.ValnoRio
{
    public class mm_barrel : MonoBehaviour
    {

        public static mm_barrel inst;

        public SpriteRenderer[] barrels;
        public SpriteRenderer honey;
        private Vector3 initialPos;
        public int bees = 0;

        void Awake()
        {

            inst = this;
        }

        void Start()
        {
            initialPos = honey.transform.position;
        }

        public void addBee()
        {
            bees++;
        }

        void Update()
        {
            honey.transform.position = Vector3.Lerp(honey.transform.position, initialPos + Vector3.down * bees, Project.Gameplay.Context.Time.DeltaTime * 1.1f);
        }
    }
}
