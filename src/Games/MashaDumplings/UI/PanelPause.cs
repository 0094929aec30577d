using Games.MashaDumplings.GameEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Games.MashaDumplings.UI
{
    /**
	 * Class <c>PanelPause</c> is a class extending global panel to interact with the game pause.
	 */
    public class PanelPause : PanelBase
	{
		public Button restartButton;
		public Button resumButton;

		public delegate void ButtonClickDelegate();
		public event ButtonClickDelegate OnRestartClickEvent;
		public event ButtonClickDelegate OnResumeClickEvent;

		// [PanelBase] Function specific to Global Panel. Called when the panel is being loaded.
		protected override void InitializeInherit(GameEngineToken token) {
			// Listeners are added here and removed in DestroyInherit, so repeated init and destroy
			// cycles do not stack handlers.
			restartButton.onClick.AddListener(ListenerRestartClickEvent);
			resumButton.onClick.AddListener(ListenerResumeClickEvent);

			// The pause panel starts hidden until the game is paused or stopped.
			Deactivate();
		}

		// [PanelBase] Function specific to Global Panel. Called when the panel is being destroyed.
		protected override void DestroyInherit(GameEngineToken token) {
			restartButton.onClick.RemoveListener(ListenerRestartClickEvent);
			resumButton.onClick.RemoveListener(ListenerResumeClickEvent);
		}

		// Function <c>UpdateTimer</c> triggers whem timer value is being changed.
		public void UpdateTimer(string value) {
		}

		// Function <c>ListenerRestartClickEvent</c> triggers on restart button clicking.
		private void ListenerRestartClickEvent() {
			// With no subscribers a click does nothing.
			if (OnRestartClickEvent != null) {
				OnRestartClickEvent();
			}
		}

		// Function <c>ListenerResumeClickEvent</c> triggers on resume button clicking.
		private void ListenerResumeClickEvent() {
			if (OnResumeClickEvent != null) {
				OnResumeClickEvent();
			}
		}

		// Function <c>Activate</c> triggers on activate this panel.
		public void Activate(bool isActivateResumeButton) {
			GetGameObject().SetActive(true);
			// The resume button is shown only for a pause and hidden when the game has stopped.
			resumButton.gameObject.SetActive(isActivateResumeButton);
		}

		// Function <c>Deactivate</c> triggers on deactivate this panel.
		public void Deactivate() {
			GetGameObject().SetActive(false);
		}
	}
}
