using UnityEngine;

namespace Project.Dialogs
{
	/// <summary>
	/// Обработчик нажатия кнопки в диалоге
	/// </summary>
	public class DialogButton : MonoBehaviour
	{
		[SerializeField]
		ModalResultEnum modalResult = ModalResultEnum.Ok;

		void OnClick()
		{
			var dc = GetComponentInParent<DialogController>();
			if (dc != null)
			{
				dc.Close(modalResult);
			}			
		}
	}
}
