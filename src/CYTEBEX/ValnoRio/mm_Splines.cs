/*
 * Scene singleton holding the bee flight paths: Awake publishes the instance, and Start gathers
 * every child BezierSpline for spawnBee to choose from.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class mm_Splines : MonoBehaviour
    {
        public static mm_Splines inst;
        public BezierSpline[] splines;

        void Awake()
        {
            inst = this;
        }

        void Start()
        {

            splines = transform.GetComponentsInChildren<BezierSpline>();
        }

        void Update()
        {

        }
    }
}
