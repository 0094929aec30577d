// Stand-in for the Facebook SDK 6.x (FB, FBResult, FacebookDelegate): signed in only with Soomla Profile's Facebook sign-in (a test's call).
using System.Collections.Generic;
using Soomla.Profile;

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }

	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}
}

public static class FB
{
	/// <summary>The app requests (invites) sent, oldest first.</summary>
	public static readonly List<string> SentRequests = new List<string>();

	/// <summary>Facebook's session is the one Soomla Profile signs in with.</summary>
	public static bool IsLoggedIn
	{
		get { return SoomlaProfile.IsLoggedIn(Provider.FACEBOOK); }
	}

	/// <summary>Sends an app request (the friends are chosen in Facebook's dialog when none are given); signed out it answers an error.</summary>
	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		FBResult result;
		if (!IsLoggedIn)
		{
			result = new FBResult("", "User is not logged in");
		}
		else
		{
			SentRequests.Add(message);
			result = new FBResult("{\"request\":\"" + SentRequests.Count + "\"}");
		}
		if (callback != null) callback(result);
	}
}
