/*
 * Mirrors the gameplay pause state each frame: a sibling Animator's speed drops to 0 and a sibling
 * ParticleSystem pauses, and both resume when unpaused; nothing happens before a context exists.
 */
using UnityEngine;
using Project;
using Project.Events;

namespace CYTEBEX.ValnoRio{
public class mm_pausable : MonoBehaviour
{
		private Animator anim;
		private ParticleSystem ps;

	// Use this for initialization
	void Start ()
	{
			anim = GetComponent<Animator>();
			ps = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Gameplay.Context!=null)
		{
			if(anim)
				anim.speed = Gameplay.Paused ? 0f : 1f;
			
			if(ps)
			{
				if(Gameplay.Paused)
					ps.Pause();
				else
					ps.Play();
			}
		}
	}
}
}
