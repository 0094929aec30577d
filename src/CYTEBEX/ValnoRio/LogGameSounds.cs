/*
 * Publishes the last awakened instance and its AudioSource through the static Instance field.
 */
using UnityEngine;



namespace CYTEBEX.ValnoRio {
	public class LogGameSounds : MonoBehaviour { 
		public static LogGameSounds Instance;
		public AudioSource Audio;
		
		public LogGameSounds() { }

		void Awake() {
			Instance = this;
		}
	}
}
