/*
 * Lists the ways a click can fail: invalid or unrecognized URI, age gate failure, or internal
 * error.
 */
namespace ChartboostSDK
{
	public enum CBClickError
	{
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}
