/*
 * Applies size, layer, sorting and speed settings to every ParticleSystem on this object and its
 * children, or destroys the object. Setters return this for chaining and share one lazily fetched
 * array.
 */
namespace CYTEBEX
{
	using UnityEngine;

	public class EffectController : MonoBehaviour
	{
		private ParticleSystem[] hashParticleSystems;

		public EffectController()
		{
		}

		public EffectController SetSize(float value)
		{
			foreach (ParticleSystem system in this.GetParticleSystem())
			{
				// Multiplies rather than assigns, so calls compound: SetSize(2) then SetSize(3)
				// leaves each start size six times its original.
				system.startSize *= value;
			}
			return this;
		}

		public EffectController SetLayer(string value)
		{
			foreach (ParticleSystem system in this.GetParticleSystem())
			{
				((Component) system).gameObject.layer = LayerMask.NameToLayer(value);
			}
			return this;
		}

		public EffectController SetSortingLayer(string sortingLayerName)
		{
			foreach (ParticleSystem system in this.GetParticleSystem())
			{
				((Component) system).renderer.sortingLayerName = sortingLayerName;
			}
			return this;
		}

		public EffectController SetOrderInLayer(int orderId)
		{
			foreach (ParticleSystem system in this.GetParticleSystem())
			{
				((Component) system).renderer.sortingOrder = orderId;
			}
			return this;
		}

		public EffectController SetSpeed(float speed)
		{
			foreach (ParticleSystem system in this.GetParticleSystem())
			{
				system.playbackSpeed = speed;
			}
			return this;
		}

		public void Destroy()
		{
			Object.Destroy(base.gameObject);
		}

		public void Destroy(float time)
		{
			// Removal waits time seconds.
			Object.Destroy(base.gameObject, time);
		}

		private ParticleSystem[] GetParticleSystem()
		{
			// Filled once, so particle systems added under this object later are not picked up.
			return this.hashParticleSystems ?? (this.hashParticleSystems = base.GetComponentsInChildren<ParticleSystem>());
		}
	}
}
