/*
 * Rotates its own transform about an axis, between two angles chosen by the stored progress,
 * recomputed every frame.
 */
using UnityEngine;

namespace Project.Views
{
    using Progresses;

    public class RotationProgressView : ProgressView
    {
        [SerializeField]
        Vector3 rotateAround = Vector3.forward;

        [SerializeField]
        float minAngle;

        [SerializeField]
        float maxAngle;

        Transform target;

        void Update()
        {
            if(target == null)
            {
                target = transform;
            }
            target.localRotation = calcRotation(); 
        }

        Quaternion calcRotation()
        {
            // LerpAngle clamps progress to 0..1 and takes the shorter way round. With min 0 and
            // max 270, progress 0.5 gives -45, not 135.
            var angle = Mathf.LerpAngle(minAngle, maxAngle, GetProgress());
            return Quaternion.AngleAxis(angle, rotateAround);
        }

    }
}
