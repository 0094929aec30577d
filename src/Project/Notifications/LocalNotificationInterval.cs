/*
 * Enum of notification intervals: None is zero, followed by Hour and Day.
 */
namespace Project.Notifications
{
	public enum LocalNotificationInterval
	{
		None,
		Hour,
		Day
	}
}
