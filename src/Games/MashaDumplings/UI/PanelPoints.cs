using Games.MashaDumplings.GameEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Games.MashaDumplings.UI
{
    /**
	 * Class <c>PanelPoints</c> is a class extending global panel to show player points.
	 */
    public class PanelPoints : PanelBase
	{
		public Text pointsText;

		// [PanelBase] Function specific to Global Panel. Called when the panel is being loaded.
		protected override void InitializeInherit(GameEngineToken token) {
			// The score is shown as soon as the panel loads.
			UpdatePoints();
		}

		// [PanelBase] Function specific to Global Panel. Called when the panel is being destroyed.
		protected override void DestroyInherit(GameEngineToken token) {
		}

		// Function <c>UpdatePoints</c> triggers when points value is being changed.
		public void UpdatePoints() {
			// Reads the score from the gameplay context, so the text is current whatever value the
			// caller added.
			pointsText.text = Project.Gameplay.Context.Score.ToString();
		}
	}
}
