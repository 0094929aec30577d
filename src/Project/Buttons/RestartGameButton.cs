/*
 * Starts the HUD onGameClick flash when DialogCandy.Instance.ShowCandyDialog() returns true;
 * otherwise reruns the current game.
 */
using Project.Events;
using UnityEngine;

namespace Project.Buttons
{
	public class RestartGameButton : CustomButton
	{

	protected override void DoOnClick()
	{
			if (DialogCandy.Instance.ShowCandyDialog()) {
					if (HUDFlashingContainer.Instance != null)
						HUDFlashingContainer.Instance.onGameClick.StartFlashing (0);
			} 
			else
				App.RunGame(Gameplay.Context.Game, false, true);
	}
	}
}
