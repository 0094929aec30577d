/*
 * Enum of four ad formats, numbered zero to three from Banner to Offerwall.
 */
namespace Project.Adv
{
	public enum AdType
	{
		Banner,
		Interstitial,
		Reward,
		Offerwall
	}
}
