/*
 * Maps a running amount onto rank tiers kept in a ScriptableObject asset. From that amount it
 * gives rank indices, localized or raw names, the next threshold, and progress toward it. Tier
 * amounts are read as ascending thresholds: an amount belongs to the last tier whose threshold it
 * has reached. Below the first threshold there is no rank and defaultName is used.
 */
using UnityEngine;
using System;

namespace Project
{
	public class PlayerRank : ScriptableObject
	{
		#region Fields
		[SerializeField]
		string defaultName;

		[SerializeField]
		PlayerRankRec[] ranks;
		#endregion

		#region Singleton
		static PlayerRank _current = null;

		/// <summary>
		/// Loads the "PlayerRank" resource on first access and caches it. If no such asset exists,
		/// it falls back to an empty runtime instance.
		/// </summary>
		public static PlayerRank current
		{
			get
			{
				if (_current == null)
				{
					_current = Resources.Load<PlayerRank>("PlayerRank");
				}
				if (_current == null)
				{
					_current = CreateInstance<PlayerRank>();
				}
				return _current;
			}
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Indexes past the end are clamped to the last tier, and an empty table gives 0.
		/// </summary>
		public int GetRankAmount(int rank)
		{
			if(ranks.Length == 0)
			{
				return 0;
			}
			if (rank >= ranks.Length)
			{
				rank = ranks.Length - 1;
			}
			return ranks[rank].amount;
		}

		/// <summary>
		/// With thresholds 10, 30 and 60, amount 5 gives 5/10 = 0.5, amount 20 gives
		/// (20-10)/(30-10) = 0.5, and 60 or more falls through to 1.
		/// </summary>
		public float GetNextRankCompletion(int amount)
		{
			if (amount < 0 ||ranks.Length == 0)
			{
				return 1f;
			}

			for(int i = 0; i < ranks.Length; i++)
			{
				if(amount < ranks[i].amount)
				{
                    if(i == 0)
                    {
                        return (float)amount / ranks[i].amount;
                    }
					return (float)(amount - ranks[i - 1].amount) / (ranks[i].amount - ranks[i - 1].amount);
				}
			}

			return 1f;
		}

		public string GetRankName(int rank)
		{
			if(ranks.Length == 0)
			{
                return Controllers.LocalizationController.GetText(defaultName);
            }

			if (rank >= ranks.Length)
			{
				rank = ranks.Length - 1;
			}
            return Controllers.LocalizationController.GetText(ranks[rank].name);
        }

		public string GetRankNameByAmount(int amount)
		{
            var rank = GetRankIndexByAmount(amount);
            if(rank < 0)
            {
                return Controllers.LocalizationController.GetText(defaultName);
            }
            return Controllers.LocalizationController.GetText(ranks[rank].name);
        }

		/// <summary>
		/// Same lookup as GetRankNameByAmount, but returns the raw name key without localization.
		/// </summary>
		public string GetRankSystemName(int amount)
		{
            var rank = GetRankIndexByAmount(amount);
            if(rank < 0)
            {
				return defaultName;
			}
            return ranks[rank].name;
        }

		/// <summary>
		/// With thresholds 10, 30 and 60, amount 20 has index 0, so the result is 30. Amount 5 has
		/// index -1, giving 10. Amount 60 has index 2, and index 3 is clamped back to 60.
		/// </summary>
		public int GetNextAmount(int currentAmount)
		{
			if (ranks.Length == 0)
            {
                return 0;
            }
            var rank = GetRankIndexByAmount(currentAmount) + 1;

			return GetRankAmount(rank);
		}

		/// <summary>
		/// Returns -1 for negative amounts, for an empty table, or for amounts below the first
		/// threshold. Amounts at or above the last threshold return the last index.
		/// </summary>
		public int GetRankIndexByAmount(int amount)
		{
			if (amount < 0 || ranks.Length == 0)
			{
				return -1;
			}
			for (int i = 0; i < ranks.Length; i++)
			{
				if (amount < ranks[i].amount)
				{
					return i - 1;
				}
			}
            return ranks.Length -1;
		}

		/// <summary>
		/// Replaces every "{rank}" placeholder with the localized rank name for the amount.
		/// </summary>
		public string FormatText(string text, int amount)
		{
			text = text.Replace("{rank}", GetRankNameByAmount(amount));
			return text;
		}
		#endregion

		[Serializable]
		class PlayerRankRec
		{
			public string name = "Ранг";
			public int amount = 1;
		}
	}
}
