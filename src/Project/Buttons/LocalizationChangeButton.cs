/*
 * On click, switches to the next language, then shows that language's name and the flag sprite
 * named by the localized lang_sprite_name text.
 */
using UnityEngine;
using Project.Controllers;
using Project.Events;

namespace Project.Buttons
{
	public class LocalizationChangeButton : MonoBehaviour
	{		
		[SerializeField]
		UISprite _langImage;

		void Start()
		{
			updateButtonLabel();
		}
		
		void OnClick()
		{
			// The label is refreshed after ChangeNext so that it shows the new language.
			LocalizationController.ChangeNext(true);
			updateButtonLabel();

			SoundManager.Instance.PlaySound("changeLanguage");
		}
		
		void updateButtonLabel()
		{
			var uiLabel = GetComponentInChildren<UILabel>();
			uiLabel.text = LocalizationController.GetLanguageName();
			_langImage.spriteName = LocalizationController.GetText("lang_sprite_name");
		}
	}
}
