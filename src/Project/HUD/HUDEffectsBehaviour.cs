/*
 * Plays a feedback effect when it receives OnChanged, for example from a HUDBehaviour on the same
 * object. The target scales to effectScale and then back to one, each step taking scaleDuration.
 * An Animator on this object, if present, also gets the "Changed" trigger.
 */
using UnityEngine;

namespace Project.HUD
{
	public class HUDEffectsBehaviour : MonoBehaviour
	{
		[Header("Effects")]
		[SerializeField]
		private GameObject effectTarget;

		[SerializeField]
		private float scaleDuration = 0.2f;

		private Animator _anim;

		[SerializeField]
		private Vector3 effectScale = Vector3.one;
		
		void Awake()
		{
			_anim = GetComponent<Animator>();
			if (effectTarget == null)
			{
				effectTarget = gameObject;
			}
		}

		public void OnChanged()
		{
			if (effectTarget != null)
			{
				// The return tween goes to Vector3.one, not the target's earlier scale. With the
				// default 0.2 s, the whole pulse takes 0.4 s.
				LeanTween.scale(effectTarget, effectScale, scaleDuration).setOnComplete(() =>
				{
					LeanTween.scale(effectTarget, Vector3.one, scaleDuration);
				});
			}
			if (_anim != null)
			{
				_anim.SetTrigger("Changed");
			}
		}
	}
}
