/*
 * Three status bar handling choices: ignore it, respect buttons, or respect it.
 */
namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
		Ignore,
		RespectButtons,
		Respect
	}
}
