/*
 * Plays a sound, asks for confirmation in a dialog, and restores store purchases only when the
 * dialog ends with Ok.
 */
using Project.Dialogs;
using UnityEngine;
using System.Collections;
using Project.Shop;

namespace Project.Buttons
{
	public class RestorePurchasesButton : CustomButton
	{
		[SerializeField]
		DialogInfo dialog;

		protected override void DoOnClick()
		{
			SoundManager.Instance.PlaySound("restoreBoughts");
			StartCoroutine(ask());
		}

		IEnumerator ask()
		{
			DialogContext ctx = new DialogContext();
			// Yielding to the dialog holds the check until the player answers.
			yield return StartCoroutine(Project.Dialogs.Dialog.ShowDialog(dialog, ctx));
			
			if(ctx.ModalResult == ModalResultEnum.Ok)
			{
				GameShop.RestorePurchases();
			}
		}
	}
}
