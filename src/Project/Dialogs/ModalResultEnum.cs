/*
 * Enum of dialog results: None is zero, followed by Ok and Cancel.
 */
namespace Project.Dialogs
{
	public enum ModalResultEnum
	{
		None,
		Ok,
		Cancel
	}
}
