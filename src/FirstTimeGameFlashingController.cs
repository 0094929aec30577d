/*
 * Lets the flash run only while this object's GameView shows the configured game at targetMode
 * difficulty; otherwise the component destroys itself and returns false.
 */
using Project;
using UnityEngine;

public class FirstTimeGameFlashingController : FlashingController
{
	[Header("Special properties")]
	[SerializeField]
	Project.Game game;

	[SerializeField]
	Project.DifficultyMode targetMode;

	protected override bool GetBlinkCondition()
	{
		var gameContainer = GetComponent<Project.Views.GameView>().Game;
		
		if(game != null && gameContainer.id.Equals(game.id) && targetMode.Equals(App.CurrentDifficulty))
		{
			return true;
		}
		
		Destroy(this);
				
		return false;
	}
}
