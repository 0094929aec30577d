using Games.MashaDumplings.GameEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Games.MashaDumplings.UI
{
    /**
	 * Class <c>PanelInterface</c> is a class extending global panel to interact with the game interface.
	 */
    public class PanelInterface : PanelBase
	{
		public Button tutorialButton;
		public Button pauseButton;

		public delegate void ButtonClickDelegate();
		public event ButtonClickDelegate OnTutorialButtonClickEvent;
		public event ButtonClickDelegate OnPauseButtonClickEvent;

		// [PanelBase] Function specific to Global Panel. Called when the panel is being loaded.
		protected override void InitializeInherit(GameEngineToken token) {
			// Button clicks are forwarded as this panel's own events, so listeners do not need the
			// buttons.
			tutorialButton.onClick.AddListener(ListenerTutorialButtonClickEvent);
			pauseButton.onClick.AddListener(ListenerPauseButtonClickEvent);
		}

		// [PanelBase] Function specific to Global Panel. Called when the panel is being destroyed.
		protected override void DestroyInherit(GameEngineToken token) {
			// Removing the listeners here matches InitializeInherit, so repeated init and destroy
			// cycles do not add duplicate handlers.
			tutorialButton.onClick.RemoveListener(ListenerTutorialButtonClickEvent);
			pauseButton.onClick.RemoveListener(ListenerPauseButtonClickEvent);
		}

		// Function <c>UpdateTimer</c> triggers whem timer value is being changed.
		public void UpdateTimer(string value) {
		}

		// Function <c>ListenerTutorialButtonClickEvent</c> triggers on tutorial button clicking.
		private void ListenerTutorialButtonClickEvent() {
			// With no subscribers a click does nothing.
			if (OnTutorialButtonClickEvent != null) {
				OnTutorialButtonClickEvent();
			}
		}

		// Function <c>ListenerPauseButtonClickEvent</c> triggers on pause button clicking.
		private void ListenerPauseButtonClickEvent() {
			if (OnPauseButtonClickEvent != null) {
				OnPauseButtonClickEvent();
			}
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
