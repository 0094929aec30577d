namespace Project.Buttons
{
	public class ResumeGameButton : CustomButton
	{
		protected override void DoOnClick()
		{
			// Delegates to Gameplay.Resume.
			Gameplay.Resume();
		}
	}
}
