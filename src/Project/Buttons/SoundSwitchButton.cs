using Project;
using UnityEngine;

namespace Project.Buttons
{
	/// <summary>
	/// Кнопка для переключения звука 
	/// </summary>
	public class SoundSwitchButton : CustomButton
	{
		[SerializeField]
		private UIButton _buttonSprite;
		[SerializeField]
		private UILabel _buttonLabel;
		private float _wait = 5;
        
		/// <summary>
		/// The sound is picked from the state before the switch: "soundOff" when sound is currently
		/// on.
		/// </summary>
		protected override void DoOnClick()
		{	
			
            
			SoundManager.Instance.PlaySound(!SoundManager.Instance.SoundMute?"soundOff" : "soundOn", false, false, true, 1f);
            // Flips the mute state after the sound call, then redraws the button from the new
            // state.
            SoundManager.Instance.MuteSound(!SoundManager.Instance.SoundMute);
            SwitchColorAndLabel();
		}

		// В первых четырёх кадрах отображает корректную информацию на кнопке
		public void Update()
		{
			// _wait starts at 5, so the refresh runs on frames where it is 4, 3, 2 and 1, and
			// never again.
			_wait -- ;
			if (_wait > 0) {
				SwitchColorAndLabel();	
			}
		}

		// Переключат цвет и надпись с кнопки
		private void SwitchColorAndLabel()
		{
            // Gray means muted; the label text comes from the "Off" or "On" localization key.
            _buttonSprite.defaultColor = SoundManager.Instance.SoundMute? Color.gray : Color.white;
            _buttonLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue(SoundManager.Instance.SoundMute? "Off":"On");
		}
	}
}
