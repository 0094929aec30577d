/*
 * Player contract exposing progress, global stats, profile id and name, plus rank number, rank
 * names and rank progress.
 */
using System;

namespace Project
{
	public interface IPlayer
	{
		IPlayerProgress Progress
		{
			get;
		}
		PlayerStat GlobalStat
		{
			get;
		}
		string ProfileId
		{
			get;
		}
		string PlayerName
		{
			get;
		}
		int GetRank();
		string GetRankName();
		string GetRankSystemName();
		float GetRankProgress();
	}
}
