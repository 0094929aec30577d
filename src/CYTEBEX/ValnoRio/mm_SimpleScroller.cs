/*
 * Moves an object horizontally on each gameplay tick at the background's scroll speed. Once it
 * passes despawnX, it is placed back near spawnX on a randomly chosen lane. While enabled it
 * registers with Gameplay and the GameEvent notifications, and Gameplay then drives it through
 * GameUpdate.
 */
using UnityEngine;

using Project;

using Project.Events;

namespace CYTEBEX.ValnoRio
{
	public class mm_SimpleScroller : MonoBehaviour, IEventListener<GameEvent>, IGameplayElement
	{
		public float 	spawnX;
		public float	despawnX;
		public float	randomX;
		public float	scrollMul;
		/// <summary>
		/// Last speed read from mm_tileBackground.inst. It stays unchanged on frames where that
		/// instance is missing, so it starts at zero.
		/// </summary>
		private float 	_scrollSpeed = 0f;
		
		public float[]	lanes;
		
		void Start()
		{
			if(Gameplay.Context == null)
			{
				Gameplay.Init(new Project.Examples.TestContext());
			}
			
			Respawn();
		}

		void Respawn()
		{
			Vector3 pos = transform.position;
			// Random.Range with floats can return either bound, so x lands anywhere in [spawnX,
			// spawnX + randomX].
			pos.x = spawnX + Random.Range(0f, randomX);
			// The int overload excludes its upper bound, so every index of lanes can be picked. An
			// empty lanes array makes lanes[0] throw.
			pos.y = lanes[Random.Range(0, lanes.Length)];
			transform.position = pos;
		}
		
		void OnEnable()
		{
			Gameplay.AddElement(this);

			Notification<GameEvent>.AddListener(this);
		}
		
		void OnDisable()
		{
			Gameplay.RemoveElement(this);

			Notification<GameEvent>.RemoveListener(this);
		}

		#region IGamePlayElement implementation
		public void GameStart (IGameplayContext context)
		{
		}

		public void GameUpdate (IGameplayContext context)
		{
			if(Gameplay.Paused)
			{
				return;
			}
			
			if(mm_tileBackground.inst)
			{
				_scrollSpeed = mm_tileBackground.inst.scrollSpeed;
			}
			// The step is scaled by frame time and by 1024; for example, speed -0.5, scrollMul 1
			// and deltaTime 0.02 move the object -10.24 units. Only a negative product carries it
			// below despawnX.
			transform.position += new Vector3(_scrollSpeed * scrollMul * Time.deltaTime * 1024f, 0f, 0f);

			if(transform.position.x < despawnX)
			{
				Respawn();
			}
		}

		public void GameFinish (IGameplayContext context)
		{

		}
		#endregion
		#region IEventListener implementation
		public void HandleEvent (GameEvent e)
		{

		}
		#endregion

	}
}
