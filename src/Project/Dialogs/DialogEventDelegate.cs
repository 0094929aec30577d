/*
 * Delegate type for handlers that receive a Dialog instance and return nothing.
 */
namespace Project.Dialogs
{
	public delegate void DialogEventDelegate(Dialog dialog);
}
