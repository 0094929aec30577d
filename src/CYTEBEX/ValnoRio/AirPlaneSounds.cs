/*
 * Holds the airplane game's audio source behind a static Instance set in Awake. PlayUpSound plays
 * the propeller sound once and then stays silent until PlayDownSound re-arms it, so repeated up
 * calls give one sound.
 */
using UnityEngine;



namespace CYTEBEX.ValnoRio {
	public class AirPlaneSounds : MonoBehaviour { 
		public static AirPlaneSounds Instance;
		public AudioSource Audio;

		private float curTime = 0;
		private bool _canPlayLoop = true;

		public AirPlaneSounds() { }

		public void Awake() {
			Instance = this;
		}		
		
		void Update() {
			if (curTime > 0)
				curTime -= Time.deltaTime;
		}

		public void PlayUpSound() 
		{
			if(_canPlayLoop)
			{
				SoundManager.Instance.PlaySound("propeller", false, false, false, 1);
				_canPlayLoop = false;
			}
		}

		public void PlayDownSound() {
			_canPlayLoop = true;
		}

		public void PlayGoldenSound() {
        }

		public void PlayTimeSound() {
        }
		
		public void PlayCollisionSound() {
        }
	}
}
