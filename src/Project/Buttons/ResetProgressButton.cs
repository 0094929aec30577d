/*
 * Asks for confirmation in a dialog and, only on Ok, resets player progress and notifies
 * PROGRESS_UPDATED listeners.
 */
using Project.Dialogs;
using Project.Events;
using UnityEngine;
using System.Collections;
using System;

namespace Project.Buttons
{
	public class ResetProgressButton : CustomButton
	{
		[SerializeField]
		DialogInfo dialog;

		protected override void DoOnClick()
		{
			StartCoroutine(ask());
		}

		IEnumerator ask()
		{
			DialogContext ctx = new DialogContext();
			// Waits for the dialog coroutine to finish so that ctx.ModalResult is set before it is
			// read.
			yield return StartCoroutine(Project.Dialogs.Dialog.ShowDialog(dialog, ctx));
			
			if(ctx.ModalResult == ModalResultEnum.Ok)
			{
				App.Player.Progress.Reset();
                Notification<Project.Events.PlayerEvent>.Notify(new Project.Events.PlayerEvent(App.Player, PlayerEvent.PROGRESS_UPDATED));
			}
		}
	}
}
