/*
 * Player model that owns one progress object and one stat object for its lifetime and derives
 * every rank value from the progress's Stars through the current PlayerRank table. ProfileId comes
 * from the social layer when that is available and is empty otherwise; PlayerName is always empty.
 */
using UnityEngine;
using System;

namespace Project
{
    /// <summary>
    /// Класс представляющий игрока.
    /// </summary>
    public class Player : IPlayer
    {
        IPlayerProgress _progress = new PlayerProgress();

        PlayerStat _globalStat = new PlayerStat();

        public IPlayerProgress Progress { get { return _progress; } }
        public PlayerStat GlobalStat { get { return _globalStat; } }

        /// <summary>
        /// The signed-in social user's id: the leaderboard and the cloud save are keyed by it.
        /// </summary>
        public string ProfileId { get { return Social.SocialData.IsAvailable() ? Social.SocialData.Current.Profile.ProfileId : string.Empty; } }

        public string PlayerName { get { return string.Empty; } }

        /// <summary>
        /// Uses Stars, the sum of stars stored in each level's kept result, not TotalStars, so
        /// repeat plays of a level count only as far as its stored result.
        /// </summary>
        public int GetRank()
        {
            return PlayerRank.current.GetRankIndexByAmount(Progress.Stars);
        }

        public string GetRankName()
        {
            return PlayerRank.current.GetRankNameByAmount(Progress.Stars);

        }

        public string GetRankSystemName()
        {
            return PlayerRank.current.GetRankSystemName(Progress.Stars);
        }

        public float GetRankProgress()
        {
            return PlayerRank.current.GetNextRankCompletion(Progress.Stars);
        }

        public int GetCompletedAchivementsCount()
        {
            return Progress.GetCompletedAchievements().Length;
        }
    }
}
