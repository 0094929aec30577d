using Project.Controllers;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Project.Views;

namespace Project.Dialogs
{
	public class Dialog
	{
		private static int _modeCounter = 0;

		/// <summary>
		/// Переход в режим диалога
		/// </summary>
		public static void EnterDialogMode()
		{
			_modeCounter++;
		}
		
		/// <summary>
		/// Выход из режима диалога
		/// </summary>
		public static void ExitDialogMode()
		{
			if (_modeCounter > 0) {
				_modeCounter--;
			}
		}

		public static bool DialogMode { get { return _modeCounter > 0; } }

		/// <summary>
		/// Показать диалог
		/// </summary>
		/// <param name="prefab">Префаб, который нужно показать</param>
		/// <param name="context">Контекст в котором будет работать этот диалог</param>
		/// <returns>Результат взаимодействия пользователя с диалогом</returns>
		public static IEnumerator ShowDialog(GameObject prefab, IDialogContext context = null)
		{
			if (prefab == null) {
				yield break;
			}
			var dialogInstance = Object.Instantiate(prefab) as GameObject;
			var dc = DialogController.GetController(dialogInstance);
			if (context == null) {
				context = new DialogContext();
			}
			dc.SetContext(context);
			while (context.ModalResult == ModalResultEnum.None) {
				yield return null;
			}
			yield return null;
		}

		public static IEnumerator ShowDialog(DialogInfo info, IDialogContext context = null, Dictionary<string, string> replaceTitle = null, Dictionary<string, string> replaceText = null)
		{
			if (info == null) {
				yield break;
			}
			if (info.prefab == null) {
				yield break;
			}
			var dialogInstance = Object.Instantiate(info.prefab) as GameObject;
			var dc = DialogController.GetController(dialogInstance);
			dc.SoundInit(info.SoundOn);
			if (context == null) {
				context = new DialogContext();
			}
			var view = MessageDialogView.GetView(dc.content);
			if (view != null) {
				var title = LocalizationController.GetText(info.title);
				var text = LocalizationController.GetText(info.text);
				if (replaceTitle != null) {
					title = replaceTitle.Aggregate(title, (current, replace) => current.Replace(replace.Key, replace.Value));
				}
				if (replaceText != null) {
					text = replaceText.Aggregate(text, (current, replace) => current.Replace(replace.Key, replace.Value));
				}

				view.Title = title;
				view.Text = text;

				view.UpdateView();
			}
				
			dc.SetContext(context);
			while (context.ModalResult == ModalResultEnum.None) {
				yield return null;
			}
			yield return null;
		}

		/// <summary>
		/// Закрыть диалог
		/// </summary>
		/// <param name="dialogInstance">диалог</param>
		/// <param name="modalResult">модальный результат диалога</param>
		public static void CloseDialog(GameObject dialogInstance, ModalResultEnum modalResult)
		{
			if (dialogInstance == null) {
				return;
			}
			var dc = dialogInstance.GetComponentInParent<DialogController>();
			if (dc != null) {
				dc.Close(modalResult);
			}
		}

		static string GetText()
		{

			return string.Empty;
		}
    }
}
