// Stand-in for the OneSignal push SDK for Unity: Init records the app and the handler, and a push that arrives (ReceivePush, as the service would deliver it) is handed to that handler.
using System.Collections.Generic;
using UnityEngine;

public class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	static NotificationReceived handler;

	public static string AppId { get; private set; }

	/// <summary>A new run of the app (EngineLoop.Reset): the SDK is not initialized.</summary>
	internal static void ResetSdk() { AppId = null; handler = null; }

	public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate)
	{
		AppId = appId;
		handler = inNotificationDelegate;
		Debug.Log("OneSignal: init " + appId);
	}

	/// <summary>A push reaches the device: an initialized SDK hands it to the app's handler (isActive: the app was in front).</summary>
	public static void ReceivePush(string message, Dictionary<string, object> additionalData, bool isActive)
	{
		Debug.Log("OneSignal: push " + message);
		if (AppId != null && handler != null) handler(message, additionalData ?? new Dictionary<string, object>(), isActive);
	}
}
