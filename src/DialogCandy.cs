using Project;
using Project.Dialogs;
using Project.Services;
using UnityEngine;

public class DialogCandy : MonoBehaviour
{
	public Good Bonus;

	public static DialogCandy Instance;

	public int itemTreshold;

	public DialogInfo dialog;

	public void Awake()
	{
		Instance = this;
	}

	public bool ShowCandyDialog()
	{
		var balance = StoreService.GetBalance(Bonus.itemId);
		if (balance > this.itemTreshold)
		{
			return false;
		}

		StartCoroutine(Dialog.ShowDialog(this.dialog, null, null, null));

		return true;
	}
}
