// Stand-in for the Soomla Profile SDK (social sign-in, contacts, stories): the user is signed out; only a test's call signs one in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Profile
{
	public enum Provider
	{
		FACEBOOK,
		TWITTER
	}

	public class UserProfile
	{
		public Provider Provider;
		public string ProfileId;
		public string FirstName;
		public string LastName;
		public string AvatarLink;

		public UserProfile(Provider provider, string profileId, string firstName, string lastName)
		{
			Provider = provider;
			ProfileId = profileId;
			FirstName = firstName;
			LastName = lastName;
		}
	}

	/// <summary>A story the game published to a provider's feed.</summary>
	public class Story
	{
		public Provider Provider;
		public string Name, Link;
	}

	public static class ProfileEvents
	{
		public static event Action<Provider, string> OnLoginStarted;
		public static event Action<UserProfile, string> OnLoginFinished;
		public static event Action<Provider, string> OnLoginCancelled;
		public static event Action<Provider, string, string> OnLoginFailed;
		public static event Action<Provider> OnLogoutFinished;
		public static event Action<Provider, List<UserProfile>, string> OnGetContactsFinished;

		internal static void ResetEvents()
		{
			OnLoginStarted = null; OnLoginFinished = null; OnLoginCancelled = null; OnLoginFailed = null; OnLogoutFinished = null; OnGetContactsFinished = null;
		}

		internal static void RaiseLoginStarted(Provider p, string payload) { foreach (var h in Listeners.Live(OnLoginStarted)) h(p, payload); }
		internal static void RaiseLoginFinished(UserProfile u, string payload) { foreach (var h in Listeners.Live(OnLoginFinished)) h(u, payload); }
		internal static void RaiseLoginFailed(Provider p, string message, string payload) { foreach (var h in Listeners.Live(OnLoginFailed)) h(p, message, payload); }
		internal static void RaiseLogoutFinished(Provider p) { foreach (var h in Listeners.Live(OnLogoutFinished)) h(p); }
		internal static void RaiseGetContactsFinished(Provider p, List<UserProfile> contacts, string payload) { foreach (var h in Listeners.Live(OnGetContactsFinished)) h(p, contacts, payload); }
	}

	public static class SoomlaProfile
	{
		static readonly Dictionary<Provider, UserProfile> signedIn = new Dictionary<Provider, UserProfile>();
		static readonly Dictionary<Provider, List<UserProfile>> contacts = new Dictionary<Provider, List<UserProfile>>();

		/// <summary>The stories published while signed in, oldest first.</summary>
		public static readonly List<Story> PublishedStories = new List<Story>();

		public static bool IsLoggedIn(Provider provider)
		{
			return signedIn.ContainsKey(provider);
		}

		/// <summary>Nobody can sign in here: the provider's login fails with an error.</summary>
		public static void Login(Provider provider, string payload = "")
		{
			ProfileEvents.RaiseLoginStarted(provider, payload);
			if (IsLoggedIn(provider)) ProfileEvents.RaiseLoginFinished(signedIn[provider], payload);
			else ProfileEvents.RaiseLoginFailed(provider, "Login failed: no connection to " + provider, payload);
		}

		public static void Logout(Provider provider)
		{
			signedIn.Remove(provider);
			contacts.Remove(provider);
			ProfileEvents.RaiseLogoutFinished(provider);
		}

		/// <summary>Answers with the signed-in user's friends (none when signed out).</summary>
		public static void GetContacts(Provider provider, string payload = "")
		{
			List<UserProfile> list;
			contacts.TryGetValue(provider, out list);
			ProfileEvents.RaiseGetContactsFinished(provider, new List<UserProfile>(list ?? new List<UserProfile>()), payload);
		}

		/// <summary>Publishes a story on the user's feed; signed out, nothing is published.</summary>
		public static void UpdateStory(Provider provider, string message, string name, string caption, string description, string link, string pictureUrl, string payload = "")
		{
			if (!IsLoggedIn(provider)) return;
			PublishedStories.Add(new Story { Provider = provider, Name = name, Link = link });
		}

		/// <summary>
		/// For tests only: the user signs in to the provider with these friends (raises OnLoginStarted and OnLoginFinished).
		/// </summary>
		public static void SignInForTest(UserProfile user, params UserProfile[] friends)
		{
			signedIn[user.Provider] = user;
			contacts[user.Provider] = friends.ToList();
			ProfileEvents.RaiseLoginStarted(user.Provider, "");
			ProfileEvents.RaiseLoginFinished(user, "");
		}

		/// <summary>For tests only: back to a signed-out user with nothing published.</summary>
		public static void ResetForTest()
		{
			signedIn.Clear();
			contacts.Clear();
			PublishedStories.Clear();
		}
	}
}
