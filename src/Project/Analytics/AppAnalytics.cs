/*
 * Static hooks for app-level analytics. Only the first launch is logged, as the first_launch
 * event, and the other hooks do nothing.
 */
using UnityEngine;

namespace Project.Analytics
{
	public class AppAnalytics: MonoBehaviour
	{
		public static void LogAppRun(bool firstRun, int runCount)
		{
			if (firstRun)
				AnalyticsService.LogEvent("first_launch");
		}
		
		public static void LogSelectGame(string gameName)
		{
		}

		public static void LogNoCandies()
		{
		}
		
		public static void LogNoStars()
		{
		}
	}
}
