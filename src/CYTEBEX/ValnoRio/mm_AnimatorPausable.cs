/*
 * Freezes this object's Animator while Project.Gameplay.Paused is set by zeroing its speed, then
 * restores the remembered speed when play resumes.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class mm_AnimatorPausable : MonoBehaviour
    {
        Animator anim;
        float speed;

        void Start () 
        {
            anim = GetComponent<Animator>();
        }

        void Update () 
        {
            if(Project.Gameplay.Paused && anim.speed != 0)
            {
                speed = anim.speed;
                anim.speed = 0;
            }

            // A stored speed of zero means nothing was saved, so restoring is skipped.
            if(!Project.Gameplay.Paused && anim.speed == 0 && speed != 0)
            {
                anim.speed = speed;
            }
        }
    }
}
