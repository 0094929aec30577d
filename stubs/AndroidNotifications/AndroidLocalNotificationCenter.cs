// Stand-in for the Android local notification plug-in: keeps the notifications that are scheduled and not cancelled.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidLocalNotificationCenter
{
	public class Scheduled
	{
		public int id;
		public long delaySeconds;
	}

	/// <summary>The notifications scheduled and not cancelled, by id.</summary>
	public static readonly Dictionary<int, Scheduled> Pending = new Dictionary<int, Scheduled>();

	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
	{
		Pending[id] = new Scheduled { id = id, delaySeconds = delay };
	}

	public static void CancelNotification(int id)
	{
		Pending.Remove(id);
	}
}
