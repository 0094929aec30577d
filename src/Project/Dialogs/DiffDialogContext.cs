using UnityEngine;
using Project;

namespace Project.Dialogs
{
	/// <summary>
	/// Контекст для диалога выбора сложности
	/// </summary>
	public class DiffDialogContext : DialogContext
	{
		public DiffDialogContext(DifficultyMode mode)
		{
			Mode = mode;
		}
		public DifficultyMode Mode { get; private set; }

		override public void InitDialog(GameObject content)
		{
			base.InitDialog(content);
			var view = NewDiffLevelView.GetView(content);
			if (view != null)
			{
				view.Mode = Mode;
				view.UpdateView();
			}
		}
	}
}
