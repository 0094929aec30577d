using UnityEngine;
using Project.Controllers;

namespace Project
{
	/// <summary>
	/// Plays optional show and close clips through the legacy Animation component. The component is
	/// added in Awake when the object has none.
	/// </summary>
	public class Control : MonoBehaviour
	{
		#region SHOW
		[SerializeField]
		[Header("Show Effects")]
		AnimationClip showAnimation;
		[SerializeField]
		AudioClip showSound;
		#endregion

		#region CLOSE
		[SerializeField]
		[Header("Close Effects")]
		AnimationClip closeAnimation;
		[SerializeField]
		AudioClip closeSound;
		#endregion

		/// <summary>
		/// Запускает анимацию с заданным именем
		/// </summary>
		/// <returns>Продолжительность анимации</returns>
		/// <param name="clipName">Полное имя анимационного клипа</param>
		private float PlayAnimation(string clipName)
		{
			// Returns 0 when the clip was never added, so Close then hides the object without
			// waiting.
			AnimationClip clip = animation.GetClip(clipName);
			if (clip != null)
			{
				animation.Play(clipName, PlayMode.StopAll);
				return clip.length;
			}
			return 0f;
		}

		void Awake()
		{
			if (animation==null)
			{
				gameObject.AddComponent<Animation>();
			}

			if (showAnimation != null)
			{
				// Clips are registered under the fixed names "show" and "close", which Show and
				// Close play by name.
				animation.AddClip(showAnimation, "show");
			}

			if (closeAnimation != null)
			{
				animation.AddClip(closeAnimation, "close");
			}
		}

		void Start()
		{
			Show();
		}

		/// <summary>
		/// Показать элемент управления
		/// </summary>
		public virtual void Show()
		{
            gameObject.SetActive(true);
			PlayAnimation("show");
		}

		/// <summary>
		/// Закрыть элемент управления
		/// </summary>
		public virtual void Close()
		{
			float animLength = PlayAnimation("close");
			// Invoke finds the method by its name string, so renaming internalClose breaks
			// closing.
			Invoke("internalClose", animLength);
		}

		private void internalClose()
		{
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Отображается ли элемент управления?
		/// </summary>
		/// <value><c>true</c> если отображается; иначе, <c>false</c>.</value>
		public bool Visible
		{
			get 
            {
                return gameObject.activeSelf;
			}
		}

		/// <summary>
		/// Возвращает элемент управления по объекту игры 
		/// </summary>
		/// <param name="obj">Объект</param>
		/// <param name="forceCreate">Создавать элемент управления если он не существует у объекта?</param>
		public static Control GetControl(GameObject obj, bool forceCreate = false)
		{
			if (obj == null) return null;

			// The search starts on obj itself and then goes up its parents, so a child of a
			// Control resolves to that Control.
			Control control = obj.GetComponentInParent<Control>();
			if (control == null && forceCreate)
			{
				control = obj.AddComponent<Control>();
			}
			return control;
		}

		/// <summary>
		/// Отобразить элемент управления
		/// </summary>
		/// <param name="obj">Объект, имеющий компонент типа Control</param>
		public static Control ShowControl(GameObject obj)
		{
			// The object is activated first, so it shows even when no Control is found.
			if (obj != null)
				obj.SetActive(true);
			Control control = GetControl(obj);
			if (control != null)
			{
				control.Show();
			}
			return control;
		}

		public static Control CloseControl(GameObject obj)
		{
			Control control = GetControl(obj);
			if (control != null)
			{
				control.Close();
			}
			return control;
		}

		public static void FocusControl(GameObject content)
		{
			if (content == null)
			{
				return;
			}
			
			// Moves the parent to the negated local position of content, so content lands on the
			// parent's origin over 0.5 s. content must have a parent.
			LeanTween.moveLocal(
				content.transform.parent.gameObject, 
				-content.transform.localPosition, 
				0.5f)
          .setEase(LeanTweenType.easeOutSine);
		}
	}
}
