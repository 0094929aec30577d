/*
 * Shows the player's rank on a MedalView. It refreshes at Start and, while the HUD is enabled,
 * whenever any leaderboard finishes an update.
 */
using UnityEngine;
using Project.Views;

namespace Project.HUD
{
	public class MedalHUD : HUDBehaviour
	{
		[SerializeField]
		private MedalView view;
		
		void Awake()
		{
			if(view == null)
			{
				view = GetComponentInChildren<MedalView>();
			}
		}
		
		void Start()
		{
			HandleLeaderboardUpdated();
		}
		
		void OnEnable()
		{
			Leaderboard.OnUpdated += HandleLeaderboardUpdated;
		}

		void OnDisable()
		{
			Leaderboard.OnUpdated -= HandleLeaderboardUpdated;
		}

		private void HandleLeaderboardUpdated()
		{
			if(view == null)
			{
				return;
			}

			LeaderboardScore score = Social.SocialData.IsAvailable()
									? Leaderboard.Current.FindScore(Social.SocialData.Current.Profile.ProfileId)
									: null;
			// The rank stays -1 when social data is unavailable or the player has no entry in the
			// current board.
			int rank = -1;
			if(score != null)
				rank = score.rank;

			view.SetRank(rank);
		}
	} 
}
