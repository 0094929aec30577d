/*
 * On click, runs the assigned ScriptableCommand through Command.Execute.
 */
using Project.Commands;
using UnityEngine;

namespace Project.Buttons
{
	public class ExecuteCommandButton : CustomButton
	{
		[SerializeField]
		ScriptableCommand command;

		protected override void DoOnClick()
		{
			Command.Execute(command);
		}
	}
}
