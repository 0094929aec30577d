/*
 * Interface exposing read-only flags for back-button and menu-button presses.
 */
namespace Project
{
	public interface IAppInput
	{
		bool BackButtonPressed
		{
			get;
		}
		bool MenuButtonPressed
		{
			get;
		}
	}
}
