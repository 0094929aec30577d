/*
 * Event type announcing that a leaderboard was loaded or updated, carrying the leaderboard it
 * concerns and which of the two happened.
 */
using Project.Events;

namespace Project.Events
{
	public class LeaderboardEvent : ExtendedEvent
	{
		public static readonly EventSpecial LOADED = new EventSpecial("Leaderboard loaded");
		public static readonly EventSpecial UPDATED = new EventSpecial("Leaderboard updated");

		public Leaderboard Leaderboard { get; private set; }

		public LeaderboardEvent(Leaderboard leaderboard, EventSpecial special)
			: base(special)
		{
			Leaderboard = leaderboard;
		}
	}
}
