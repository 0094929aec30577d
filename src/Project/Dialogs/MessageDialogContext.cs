using Project.Controllers;
using Project.Views;
using UnityEngine;

namespace Project.Dialogs
{
	public class DialogUtils
	{
		
	}

	/// <summary>
	/// Базовый класс диалогового конекста
	/// </summary>
	public class DialogContext: IDialogContext
	{
		ModalResultEnum _modalResult = ModalResultEnum.None;

		public DialogContext()
		{
		}

		public virtual void InitDialog(GameObject content)
		{
		}

		public ModalResultEnum ModalResult
		{
			get { return _modalResult; }
			set { _modalResult = value; }
		}
	}

	/// <summary>
	/// Контекст для диалога сообщений
	/// </summary>
	public class MessageDialogContext: DialogContext
	{
		public MessageDialogContext(string text)
		{
			Text = text;
		}
		public string Text { get; set; }
		public string Title { get; set; }
		public Texture Picture { get; set; }

		override public void InitDialog(GameObject content)
		{
			base.InitDialog(content);
			var view = MessageDialogView.GetView(content);
			if (view != null)
			{
				view.Text = LocalizationController.GetText(Text);
				view.Title = LocalizationController.GetText(Title);
				view.Picture = Picture;
				view.UpdateView();
			}
		}
	}
}
