/*
 * Flashes only when the GameView shows the configured game, the difficulty is targetMode and
 * progress reports that game as just opened; any failed check destroys this component.
 */
using Project;
using Project.Views;
using UnityEngine;

public class GameOpenFlashingController : FlashingController
{
	[SerializeField]
	[Header("Special properties")]
	Project.Game game;

	[SerializeField]
	Project.DifficultyMode targetMode;

	protected override bool GetBlinkCondition()
	{
		GameView gv = GetComponent<GameView>();
		if(gv != null)
		{
			var gameView = gv.Game;
			
			if(game != null && gameView.id.Equals(game.id) && targetMode.Equals(App.CurrentDifficulty))
			{
				if(Project.App.Player.Progress.GameIsJustOpened(game.id, targetMode))
				{
					return true;
				}
			}
		}
		
		Destroy(this);

		return false;
	}
}
