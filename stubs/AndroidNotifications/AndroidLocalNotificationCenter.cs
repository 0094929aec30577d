// Stand-in for the Android local notifications plug-in (AndroidLocalNotificationCenter): records the notifications scheduled and cancelled, each with the time it is due.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidLocalNotificationCenter
{
	/// <summary>A notification waiting for its time.</summary>
	public class Scheduled
	{
		public int Id;
		public DateTime Due;
		public string Title, Message;
	}

	static GameObject run;
	static readonly List<Scheduled> pending = new List<Scheduled>();

	/// <summary>The notifications the system holds, in the order they were sent.</summary>
	public static List<Scheduled> Pending { get { Fresh(); return pending; } }

	/// <summary>The records belong to one run of the app: after the engine is reset (a new start) they begin again.</summary>
	static void Fresh()
	{
		if (run != null) return;
		run = new GameObject("Android notifications");
		UnityEngine.Object.DontDestroyOnLoad(run);
		pending.Clear();
	}

	/// <summary>Schedules the notification delay seconds from now; one with the same id is replaced.</summary>
	public static void SendNotification(int id, long delay, string title, string message, Color bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
	{
		Fresh();
		pending.RemoveAll(n => n.Id == id);
		pending.Add(new Scheduled { Id = id, Due = DateTime.Now.AddSeconds(delay), Title = title, Message = message });
		Debug.Log("Notification " + id + " in " + delay + " s: " + title + " / " + message);
	}

	public static void CancelNotification(int id)
	{
		Fresh();
		pending.RemoveAll(n => n.Id == id);
		Debug.Log("Notification " + id + " cancelled");
	}
}
