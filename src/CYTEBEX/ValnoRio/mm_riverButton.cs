/*
 * Lane button for the river game. An unpaused tap shows the pressed sprite and asks the rules to
 * move one lane up or down. The normal sprite returns after maxReleaseTime seconds of gameplay
 * time.
 */
using UnityEngine;
using Project;

namespace CYTEBEX.ValnoRio
{

	public class mm_riverButton : mm_basicTapObject
	{
		public Sprite norm = null;
		public Sprite press = null;

		public bool up;

		private SpriteRenderer spr;

		public float releaseTime;
		public float maxReleaseTime = 0.3f;

		public override void tapAction()
		{
			if(!Gameplay.Paused)
			{
			base.tapAction();
			spr.sprite = press;
			releaseTime = maxReleaseTime;
			var rules = ((mm_riverGameRules)mm_basicGameRules.inst);
			// The requested lane is the current lane plus one for an up button and minus one
			// otherwise.
			rules.SwitchLane(rules.lane + (up ? 1 : -1), true);
			IdleCounter.Instance.OnTap();
			}
		}

		void Start()
		{
			spr = GetComponent<SpriteRenderer>();
			releaseTime = 0;
		}

		void Update()
		{
			if(!Gameplay.Paused)
			{
				if (releaseTime > 0)
				{
					releaseTime -= Gameplay.Context.Time.DeltaTime;
				}
				if (releaseTime <= 0 && spr.sprite != norm)
				{
					spr.sprite = norm;
				}
			}
		}
	}
}
