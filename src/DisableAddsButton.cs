/*
 * Plays a click sound and opens the dialog described by info, running the dialog as a coroutine on
 * this component.
 */
using Project.Dialogs;
using UnityEngine;
using Project.Managers;

public class DisableAddsButton : MonoBehaviour
{

	public DialogInfo info;

	public void DoOnClick()
	{
		SoundManager.Instance.PlaySound("disableAdds_button");
		StartCoroutine(Project.Dialogs.Dialog.ShowDialog(info));
	}
}
