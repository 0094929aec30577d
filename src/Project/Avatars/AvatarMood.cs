/*
 * Static class of six string constants, each the lowercase form of its constant's name.
 */
namespace Project.Avatars
{
	public static class AvatarMood
	{
		public const string IDLE = "idle";
		public const string FUNNY = "funny";
		public const string SAD = "sad";
		public const string WAITING = "waiting";
		public const string WON = "won";
		public const string LOSE = "lose";
	}
}
