using System.Collections;
using UnityEngine;

namespace Project.Effects
{
	/// <summary>
	/// Низкий таймер
	/// </summary>
    public class LowTimeBeeper : MonoBehaviour
    {
		[SerializeField] AudioClip lowTimeSound;
		[SerializeField] AudioClip timeOverSound;
        [SerializeField] float pitchRange;
        [SerializeField] float lowTimeValue = 5.0F;
		
		bool _active;
		AudioSource _audioSrc;
        
		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start()
        {
			_audioSrc = GetComponent<AudioSource>();
			if (_audioSrc == null) {
				_audioSrc = gameObject.AddComponent<AudioSource>();
				_audioSrc.playOnAwake = false;
			}
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update()
        {
            if(_audioSrc == null) return;
            if (!_active)
            {
                if (TimeIsLow())
                {
                    SoundManager.Instance.PlaySound("less10s_left", true);
                    StartCoroutine(ProcessBeeps());
                }
            }
        }

		bool TimeIsLow()
		{
			return Gameplay.IsPlaying && Gameplay.Context.Time.TimerValue > 0 && Gameplay.Context.Time.TimerValue < lowTimeValue;
		}

		IEnumerator ProcessBeeps()
		{
			_active = true;
			while(TimeIsLow())
			{
				float pitch = 1 + (pitchRange > 0 ? pitchRange - (pitchRange * Gameplay.Context.Time.TimerValue/lowTimeValue) : 0);
				_audioSrc.pitch = pitch;
				yield return new WaitForSeconds(1);
			}
			if(Gameplay.Context.Time.IsOver)
			{
                SoundManager.Instance.PlaySound("timeIsUp");
			}
			_active = false;
		}
    }
}
