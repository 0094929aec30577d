/*
 * Overrides followerAction to set every child sprite's alpha to f while keeping its colour, and to
 * stop every child particle system. A call with f of 0 makes the sprites invisible.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class mm_bee_follower : mm_follower {
        public override void followerAction(float f) {
            SpriteRenderer[] spriteRenderers = base.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer sr in spriteRenderers) {
                Color c = sr.color;
                sr.color = new Color(c.r, c.g, c.b, f);
            }

            ParticleSystem[] ps = base.GetComponentsInChildren<ParticleSystem>();

            foreach (ParticleSystem p in ps) 
			{
                p.Stop();
            }
        }
    }
}
