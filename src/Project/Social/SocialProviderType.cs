/*
 * Selects the provider a UI element follows: LoggedIn, Facebook or Twitter.
 */
namespace Project.Social
{
	public enum SocialProviderType
	{
		LoggedIn,
		Facebook,
		Twitter
	}
}
