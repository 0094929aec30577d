using UnityEngine;

namespace Project.Views
{
	/// <summary>
	/// Представление диалога сообщений
	/// </summary>
	public class MessageDialogView : MonoBehaviour
	{
		/// <summary>
		/// Gameobject, который содержит заголовок
		/// </summary>
		[SerializeField] GameObject titleLabel;

		/// <summary>
		/// Gameobject, который содержит текст
		/// </summary>
		[SerializeField] GameObject textLabel;

		/// <summary>
		/// Gameobject, который содержит картинку для диалоговых окон
		/// </summary>
		[SerializeField] GameObject dialogPicture;
		
		// Use this for initialization
		void Start()
		{
			UpdateView();
		}

		/// <summary>
		/// Устанавливает или возвращает текст сообщения
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// Устанавливает или возвращает заголовок диалога
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// Устанавливает или возвращает картинку диалога
		/// </summary>
		public Texture Picture { get; set; }
		/// <summary>
		/// Обновляет вид диалога
		/// </summary>
		public void UpdateView()
		{
			if (!string.IsNullOrEmpty(Text) && textLabel != null)
			{
				UIHelper.SetText(textLabel, Text);
			}
			if (!string.IsNullOrEmpty(Title) && titleLabel != null)
			{
				UIHelper.SetText(titleLabel, Title);
			}

			if (Picture != null)
			{
				UIHelper.SetTexture(dialogPicture, Picture);
			}
			
		}

		/// <summary>
		/// Возвращает компонент из передаваемого объекта
		/// </summary>
		/// <param name="target"></param>
		/// <returns></returns>
		public static MessageDialogView GetView(GameObject target)
		{
			if (target == null)
			{
				return null;
			}
			return target.GetComponentInChildren<MessageDialogView>();
		}
	}
}
