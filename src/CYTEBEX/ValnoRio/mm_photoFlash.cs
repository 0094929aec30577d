/*
 * Screen flash. Flash sets the color to opaque white, and each unpaused frame lerps it toward
 * zeroColor, which is transparent white by default.
 */
using UnityEngine;
using Project;

namespace CYTEBEX.ValnoRio
{
	public class mm_photoFlash : MonoBehaviour
	{
		[SerializeField] private Color zeroColor = new Color(1, 1, 1, 0);
		[SerializeField] Color currentColor;
		private SpriteRenderer _spRenderer;
		void Start()
		{
			_spRenderer = GetComponent<SpriteRenderer>();
		}

		private void OnEnable()
		{
		}

		private void OnDisable()
		{
		}

		public void Flash()
		{
			currentColor = Color.white;
		}

		void Update()
		{
			if(!Gameplay.Paused)
			{
				// The fraction per frame is DeltaTime times 10. At 0.016 s it covers 0.16 of the
				// remaining gap, so the fade is exponential and depends on the frame rate.
				currentColor = Color.Lerp(currentColor, zeroColor, Gameplay.Context.Time.DeltaTime * 10);
				_spRenderer.color = currentColor;
			}
		}
	}
}
