/*
 * Toggles music mute on click and shows the state as white with On or gray with Off. _sm is found
 * by the SoundManager object name in Awake.
 */
using UnityEngine;
using SmartLocalization;

namespace Project.Buttons
{
	public class MusicSwitchButton : CustomButton
	{

		[SerializeField] private UIButton _buttonSprite;

		[SerializeField] private UILabel _buttonLabel;

		private SoundManager _sm;

		/// <summary>
		/// Drops by one each frame, so only the first four Update calls (values 4, 3, 2, 1) refresh
		/// the view.
		/// </summary>
		private float _wait = 5.0f;

		protected override void DoOnClick ()
		{

			// The sound is chosen from the state before the toggle: musicOff while music is
			// playing.
			SoundManager.Instance.PlaySound(!SoundManager.Instance.MusicMute ? "musicOff" : "musicOn", false, false, true);
			SoundManager.Instance.MuteMusic(!_sm.MusicMute);
			SwitchColorAndLabel();
		
		}

		public void Update(){

			_wait--;
			if(_wait>0)
				SwitchColorAndLabel();

		}

		private void SwitchColorAndLabel ()
		{
			_buttonSprite.defaultColor = !_sm.MusicMute ? Color.white : Color.gray;
			_buttonLabel.text = LanguageManager.Instance.GetTextValue(!_sm.MusicMute ? "On" : "Off");
		}


		public void Awake(){

			_sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		
		}
	}
}
