/*
 * Base for scene components that join gameplay while enabled: they register with Gameplay on
 * enable and leave on disable. The three game hooks do nothing unless overridden.
 */
using UnityEngine;

namespace Project
{
	public abstract class GameplayElement : MonoBehaviour, IGameplayElement
	{
		protected virtual void OnEnable()
		{
			Gameplay.AddElement(this);
		}

		protected virtual void OnDisable()
		{
			Gameplay.RemoveElement(this);
		}

		public virtual void GameStart(IGameplayContext context)
		{
		}

		public virtual void GameUpdate(IGameplayContext context)
		{
		}

		public virtual void GameFinish(IGameplayContext context)
		{
		}
	}
}
