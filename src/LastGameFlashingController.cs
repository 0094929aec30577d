/*
 * Flashes a game tile only when it matches the stored last-played game at the current difficulty.
 */
using Project;
using Project.Views;
using UnityEngine;

public class LastGameFlashingController : FlashingController
{
	protected override bool GetBlinkCondition()
	{
		GameView gameView = GetComponent<GameView>();

		string lastGame = PlayerPrefs.GetString("last_played_game", string.Empty);

		if(gameView != null)
		{
			// Built as game id plus difficulty name, so id "g1" on Easy gives "g1Easy".
			string gameId = gameView.Game.id + App.CurrentDifficulty.ToString();
			if(gameId.Equals(lastGame))
			{
				return true;
			}
		}

		return false;
	}
}
