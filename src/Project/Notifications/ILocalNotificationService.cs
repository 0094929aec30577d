/*
 * Internal notification contract: Init, schedule or cancel one LocalNotification, or cancel them
 * all.
 */
namespace Project.Notifications
{
	internal interface ILocalNotificationService
	{
		void Init();
		void ScheduleNotification(LocalNotification notification);
		void CancelNotification(LocalNotification notification);
		void CancelAllNotifications();
	}
}
