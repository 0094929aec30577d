/*
 * Contract that exchanges sync data as strings, using a caller-supplied IObjectSerializer in both
 * directions.
 */
namespace Project
{
	public interface ISyncData
	{
		void SetSyncData(IObjectSerializer serializer, string data);
		string GetSyncData(IObjectSerializer serializer);
	}
}
