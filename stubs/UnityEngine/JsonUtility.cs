// Stand-in for the Unity engine's JsonUtility: FromJsonOverwrite fills an object's serialized fields from JSON, as Resources does for assets (a field holding an asset is written as its Resources path).
using Newtonsoft.Json;

namespace UnityEngine
{
	public static partial class JsonUtility
	{
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			JsonConvert.PopulateObject(json, objectToOverwrite, Resources.Settings);
		}
	}
}
