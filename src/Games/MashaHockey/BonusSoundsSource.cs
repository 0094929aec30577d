/*
 * Caches its AudioSource and registers itself in ObjectRiferences in Awake; Start, which runs
 * later, reads the shared sound controller from there.
 */
using UnityEngine;

namespace Games.MashaHockey
{
	public class BonusSoundsSource : MonoBehaviour
	{
		private AudioSource audioSource;
		private SoundController soundController;

		void Awake()
		{
			audioSource = GetComponent<AudioSource> ();
			ObjectRiferences.bonusSoundsSource = this;
		}

		void Start()
		{
			soundController = ObjectRiferences.soundController;
		}
	}
}
