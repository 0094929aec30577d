/*
 * Shows one achievement: its title and formatted description, plus its picture and completion
 * elements once the player's progress marks it complete. Clicking opens a detail dialog when a
 * prefab is set.
 */
using UnityEngine;
using System;
using Project.Dialogs;
using Project.Events;

namespace Project.Views 
{
	public class AchievementView : MonoBehaviour
	{
		[SerializeField]
		private GameObject title;
		[SerializeField]
		private GameObject description;
		[SerializeField]
		private GameObject picture;
		[SerializeField]
		private GameObject detailViewPrefab;
		[SerializeField]
		private GameObject[] completedElements;

		private Achievement _achievement;
		
		#region Unity events
		
		private void Start() 
		{
			UpdateView();
		}
		
		#endregion
		
		#region Accessors
		
		/// <summary>
		/// Setting this does not refresh the view, and Start draws it only once, so call UpdateView
		/// after assigning a new achievement.
		/// </summary>
		public Achievement Achievement
		{
			get { return _achievement; }
			set { _achievement = value; }
		}
		
		#endregion
		
		public void UpdateView()
		{
			// With no achievement, placeholder text is shown and the picture is cleared and
			// hidden.
			if (_achievement == null)
			{
				UIHelper.SetText (title, "N/A");
				UIHelper.SetText (description, "N/A");
				UIHelper.SetTexture (picture, null);
				UIHelper.SetEnabled (picture, false);
				return;
			}
			
			if (_achievement != null)
			{
				UIHelper.SetText (title, _achievement.title);
				UIHelper.SetText (description, _achievement.FormatText(_achievement.description));
			}
			
			// Completion is looked up by the achievement id, which is its asset name.
			if (App.Player.Progress.AchievementIsCompleted(_achievement.id)) 
			{
				UIHelper.SetEnabled(picture, true);	

				UIHelper.SetTexture(picture, _achievement.GetPicture());	
				
				UIHelper.Activate(completedElements, true);
			} 
			else 
			{
				UIHelper.SetEnabled(picture, false);	
				
				UIHelper.Activate(completedElements, false);
			}
		}
		
		private void OnClick()
		{
			if (detailViewPrefab == null)
			{
				return;
			}
			
			ShowDetailView();
		}
		
		private void ShowDetailView()
		{
			var context = new AchievementDialogContext(Achievement);
			
			StartCoroutine(Dialog.ShowDialog(detailViewPrefab, context));
		}
		
		/// <summary>
		/// Searches the target and its children and returns the first view found, or null.
		/// </summary>
		public static AchievementView GetView(GameObject target)
		{
			if (target == null)
			{
				return null;
			}
			
			return target.GetComponentInChildren<AchievementView>();
		}
	}
}
