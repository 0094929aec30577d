/*
 * Shutter button: when a viewfinder exists and play is not paused, a tap fires the flash, develops
 * the photo of the animal under the viewfinder and releases that animal. The pressed sprite stays
 * up until a short countdown runs out.
 */
using UnityEngine;
using Project;

namespace CYTEBEX.ValnoRio
{
	public class mm_PhotoButton : mm_basicTapObject
	{

		[SerializeField, Tooltip("Ссылка на вспышку")] private mm_photoFlash flash = null;
		[SerializeField, Tooltip("Спрайты кнопки")] private Sprite but_norm = null;
		[SerializeField] private Sprite but_press = null;
		/// <summary>
		/// Seconds left on the pressed sprite: tapAction sets it to 0.125 and Update counts it down
		/// in gameplay time.
		/// </summary>
		private float lastPress = 0;

		private void Start()
		{
		}

		private void Update()
		{
			if (!Gameplay.Paused)
			{
				if (lastPress > 0)
				{
					GetComponent<SpriteRenderer>().sprite = but_press;
					lastPress -= Gameplay.Context.Time.DeltaTime;
				}
				else
				{
					GetComponent<SpriteRenderer>().sprite = but_norm;
				}
			}
		}

		public override void tapAction()
		{
			if (mm_viewFinder.inst && !Gameplay.Paused)
			{
				lastPress = 0.125f;
				flash.Flash();
				var animal = mm_viewFinder.inst.animal;
				if (animal)
				{
					animal.developPhoto();
					// With its timer at zero, the animal hides itself on its next unpaused Update.
					animal.activeTimer = 0;
					mm_viewFinder.inst.animal = null;
				}
			}
		}
	}

}
