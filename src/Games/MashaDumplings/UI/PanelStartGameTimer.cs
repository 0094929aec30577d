using Games.MashaDumplings.GameEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Games.MashaDumplings.UI
{
    /**
	 * Class <c>PanelStartGameTimer</c> is a class extending global panel to show time to game start.
	 */
    public class PanelStartGameTimer : PanelBase
	{
		/// <summary>
		/// Shows the countdown text before the game starts.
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
			// The caller formats the value; this only writes the text.
			timerText.text = value;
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
