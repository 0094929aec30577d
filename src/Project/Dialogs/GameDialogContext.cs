using UnityEngine;
using Project;

namespace Project.Dialogs
{
	/// <summary>
	/// Контекст для диалогового окна
	/// </summary>
	public class GameDialogContext: DialogContext
	{
		public GameDialogContext(Game game)
		{
			this.Game = game;
		}
		public Game Game { get; private set; }

		override public void InitDialog(GameObject content)
		{
			base.InitDialog(content);
			var view = Project.Views.GameView.GetView(content);
			if (view != null)
			{
				view.Game = this.Game;
				view.UpdateView();
			}
		}
	}
}
