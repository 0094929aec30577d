/*
 * Enum of an ad outcome: Failed is zero and Successful is one.
 */
namespace Project.Adv
{
	public enum AdStatus
	{
		Failed,
		Successful
	}
}
