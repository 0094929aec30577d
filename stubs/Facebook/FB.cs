// Stand-in for the Facebook SDK 6.x (FB, FBResult, FacebookDelegate): signed in only with Soomla Profile's Facebook sign-in (a test's call).
using System.Collections.Generic;
using Soomla.Profile;

public delegate void FacebookDelegate(FBResult result);

public class FBResult { }

public static class FB
{
	/// <summary>Facebook's session is the one Soomla Profile signs in with.</summary>
	public static bool IsLoggedIn
	{
		get { return SoomlaProfile.IsLoggedIn(Provider.FACEBOOK); }
	}

	/// <summary>An app request (the friends are chosen in Facebook's dialog when none are given): the callback is answered.</summary>
	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		if (callback != null) callback(new FBResult());
	}
}
