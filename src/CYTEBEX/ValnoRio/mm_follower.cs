/*
 * Sticks to target while it exists. Once the target is gone, it counts lifetime down with gameplay
 * time and passes followerAction the fraction left (a lifetime of 2 after 0.5 s gives 0.75), then
 * destroys itself.
 */
using UnityEngine;
using Project;
using Project.Events;

namespace CYTEBEX.ValnoRio{
public class mm_follower : MonoBehaviour
{
		public Transform target;
		public float lifetime;
		private float initLifeTime;

	// Use this for initialization
	void Start ()
	{
		initLifeTime = lifetime;
	}
	
	// Update is called once per frame
	void Update ()
	{
			if(!Gameplay.Paused)
			{
				if(target)
				{
					transform.position = target.position;
				}
				else
				{
					followerAction(lifetime/initLifeTime);
					
					lifetime -= Gameplay.Context.Time.DeltaTime;
					if(lifetime<=0)
					{
						Destroy(gameObject);
					}
				}
			}
	}

		public virtual void followerAction(float f)
		{
		}
}
}
