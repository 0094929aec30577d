/*
 * Cycles the app difficulty Easy, Normal, Hard, then back to Easy, and shows the current level's
 * name on an optional label.
 */
using UnityEngine;
using Project;

public class DifficultSwitcher : MonoBehaviour {
	public UILabel label;

    
	void Start ()
	{
		UpdateLabel();
	}
	
	public void SwitchToNextLevel ()
	{
		switch (App.CurrentDifficulty)
		{
		case DifficultyMode.Easy:
			App.ChangeDifficulty(DifficultyMode.Normal);
			break;
		case DifficultyMode.Normal:
			App.ChangeDifficulty(DifficultyMode.Hard);
			break;
		case DifficultyMode.Hard:
			App.ChangeDifficulty(DifficultyMode.Easy);
			break;
		// Values outside the three known levels are left unchanged, and the label is left as it
		// was.
		default:
			break;
		}
		UpdateLabel();
	}

	private void UpdateLabel ()
	{
		switch (App.CurrentDifficulty)
		{
		case DifficultyMode.Easy:
			SetLabel("EASY");
			break;
		case DifficultyMode.Normal:
			SetLabel("NORMAL");
			break;
		case DifficultyMode.Hard:
			SetLabel("HARD");
			break;
		default:
			break;
		}
    }
	
	void SetLabel (string value) 
	{
		if (label != null)
		{
			label.text = value;
        }
	}
}
