using Games.MashaDumplings.GameEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Games.MashaDumplings.UI
{
    /**
	 * Class <c>PanelTimer</c> is a class extending global panel to show game timer.
	 */
    public class PanelTimer : PanelBase
	{
		/// <summary>
		/// Shows the game timer; CanvasInterface sets its colour for flashing.
		/// </summary>
		public Text timerText;

		// [PanelBase] Function specific to Global Panel. Called when the panel is being loaded.
		protected override void InitializeInherit(GameEngineToken token) {
		}

		// [PanelBase] Function specific to Global Panel. Called when the panel is being destroyed.
		protected override void DestroyInherit(GameEngineToken token) {
		}

		// Function <c>UpdateTimer</c> triggers whem timer value is being changed.
		public void UpdateTimer(string value) {
			timerText.text = value;
		}

		// Function <c>ChangeTimerColor</c> triggers whem timer color is being changed.
		public void ChangeTimerColor(Color value) {
			// Only the text colour changes; the text value is set separately through UpdateTimer.
			timerText.color = value;
		}

		// Function <c>Activate</c> triggers on activate this panel.
		public void Activate() {
			GetGameObject().SetActive(true);
		}

		// Function <c>Deactivate</c> triggers on deactivate this panel.
		public void Deactivate() {
			GetGameObject().SetActive(false);
		}
	}
}
