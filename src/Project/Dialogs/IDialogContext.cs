/*
 * Interface that initialises a dialog from a GameObject and holds a read-write ModalResult.
 */
using UnityEngine;

namespace Project.Dialogs
{
	public interface IDialogContext
	{
		void InitDialog(GameObject content);
		ModalResultEnum ModalResult
		{
			get;
			set;
		}
	}
}
