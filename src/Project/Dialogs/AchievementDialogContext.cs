using UnityEngine;

namespace Project.Dialogs
{
	/// <summary>
	/// Контекст для диалогового окна достижения
	/// </summary>
	public class AchievementDialogContext : DialogContext
	{
		public AchievementDialogContext(Achievement achievement)
		{
			this.Achievement = achievement;
		}
		public Achievement Achievement { get; private set; }

		override public void InitDialog(GameObject content)
		{
			base.InitDialog(content);
			var view = Project.Views.AchievementView.GetView(content);
			if (view != null)
			{
				view.Achievement = this.Achievement;
				view.UpdateView();
			}
		}
	}
}
