/*
 * Runs the game that follows the current one in the order from GetAllGames.
 */
using Project.Events;
using UnityEngine;

namespace Project.Buttons
{
	public class RunNextGameButton : CustomButton
	{
		protected override void DoOnClick()
		{
			IGameplayContext ctx = Gameplay.Context;
			Game[] games = App.GameManager.GetAllGames();
			Game nextGame = null;
			// The loop stops before the last entry, so for the last game or an id with no match,
			// RunGame receives null.
			for(int i = 0; i < games.Length-1; i++)
			{
				if(games[i].id == ctx.Game.id)
				{
					nextGame = games[i+1];
					break;
				}
			}
			App.RunGame(nextGame, false, true);
		}
	}
}
