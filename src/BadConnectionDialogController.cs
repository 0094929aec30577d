/*
 * Destroys the dialog's own game object as soon as the application regains focus.
 */
using UnityEngine;

public class BadConnectionDialogController : MonoBehaviour {

	void OnApplicationFocus(bool focusStatus) {
		if (focusStatus)
			Destroy(gameObject);
	}
}
