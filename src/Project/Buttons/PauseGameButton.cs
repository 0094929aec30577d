/*
 * On click, plays the pause sound and pauses gameplay.
 */
namespace Project.Buttons
{
	public class PauseGameButton : CustomButton
	{
		protected override void DoOnClick()
		{
			SoundManager.Instance.PlaySound("pause_tap");

			Gameplay.Pause();
		}
	}
}
