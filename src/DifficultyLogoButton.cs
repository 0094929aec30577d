/*
 * Plays the difficulty icon sound whenever this custom button is clicked.
 */
using Project.Buttons;


public class DifficultyLogoButton : CustomButton
{
    protected override void DoOnClick()
    {
        SoundManager.Instance.PlaySound("difficultyIcon");
    }
}
