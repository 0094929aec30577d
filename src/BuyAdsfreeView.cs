/*
 * Sets the header label to localized text on start and offers a method that removes the whole
 * view.
 */
using SmartLocalization;
using UnityEngine;

public class BuyAdsfreeView : MonoBehaviour {

	public UILabel HeaderLabel;
	
	public void Start() {
		HeaderLabel.text = LanguageManager.Instance.GetTextValue("Switch off advertising");
	}

	public void Destroy() {
		Destroy(this.gameObject);
	}
}
