using Project.Controllers;
using Project.Events;
using UnityEngine;

namespace Project.Buttons
{
	public class ChangeDifficultyButton : CustomButton, IEventListener<LocalizationChangedEvent>
	{
		void IEventListener<LocalizationChangedEvent>.HandleEvent(LocalizationChangedEvent e)
		{
			updateButtonLabel();
		}
		
		void Start()
		{
			updateButtonLabel();
		}

		/// <summary>
		/// Cycles the difficulty: Easy goes to Normal, Normal goes to Hard, and any other value
		/// goes to Easy.
		/// </summary>
		protected override void DoOnClick()
		{
			DifficultyMode mode = App.CurrentDifficulty;
			
			// switch to next available value
			if (mode == DifficultyMode.Easy)
			{
				mode = DifficultyMode.Normal;
			}
			else
			if (mode == DifficultyMode.Normal)
			{
				mode = DifficultyMode.Hard;
			}
			else
			{
				mode = DifficultyMode.Easy;
			}
			
			App.ChangeDifficulty(mode);
			
			updateButtonLabel();
		}
		
		/// <summary>
		/// The label text is the localized value keyed by the difficulty's enum name.
		/// </summary>
		void updateButtonLabel()
		{
			var uiLabel = GetComponentInChildren<UILabel>();
			uiLabel.text = LocalizationController.GetText(App.CurrentDifficulty.ToString());
		}

		/// <summary>
		/// Listening only while enabled keeps the label in step with language changes without
		/// leaving handlers registered on disabled objects.
		/// </summary>
		void OnEnable()
		{
			Notification<LocalizationChangedEvent>.AddListener(this);
		}

		void OnDisable()
		{
			Notification<LocalizationChangedEvent>.RemoveListener(this);
		}
	}
}
