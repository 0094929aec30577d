/*
 * Fills one leaderboard row: rank and score labels, a medal for the rank, and the player's name
 * and avatar from social data.
 */
using UnityEngine;

using Project.Social;

namespace Project.Views
{
	public class LeaderboardScoreView : MonoBehaviour
	{
		[SerializeField]
		private MedalView 	medalView;
		[SerializeField]
		private UILabel		labelPlayerName;
		[SerializeField]
		private UILabel 	labelPlayerRank;
		[SerializeField]
		private UILabel 	labelScore;
		[SerializeField]
		private UITexture	texAvatar;
		
		private LeaderboardScore _score;
		
		public void SetScore(LeaderboardScore score)
		{
			_score = score;
			UpdateView();
		}

		// Use this for initialization
		void Start ()
		{
			if(_score == null)
			{
				// A placeholder entry lets the row render when SetScore was not called before
				// Start. A score set earlier is kept.
				_score = new LeaderboardScore("?");
			}
			
			UpdateView();
		}

		private void UpdateView()
		{
			if(labelPlayerRank != null)
			{
				// The rank label shows the awards part of the encoded score, and the score label
				// shows the stars; 12000005 shows 5 and 12.
				labelPlayerRank.text = ScoreEncoder.DecodeAwards(_score.score).ToString();
			}
			
			if(labelScore != null)
			{
				labelScore.text = ScoreEncoder.DecodeStars(_score.score).ToString();
			}

			UpdatePlayerInfo();

			if(medalView != null)
			{ 
				Debug.Log ("Score Rank: " + _score.rank);
				medalView.SetRank(_score.rank);
			}
		}

		private void UpdatePlayerInfo()
		{
			if(!SocialData.IsAvailable())
			{
				if(labelPlayerName != null)
				{
					labelPlayerName.text = "???";
				}

				return;
			}

			SocialData sdata = SocialData.Current;
			Soomla.Profile.UserProfile profile = sdata.GetProfileById(_score.userId); 
			if(labelPlayerName != null)
			{
				// Unknown profiles and missing social data both show "???". The avatar arrives
				// later through the texture callback.
				labelPlayerName.text = (profile != null ? (profile.FirstName + " " + profile.LastName) : "???");
			}
			if(texAvatar != null && profile != null)
			{
				sdata.Photos.GetTexture(profile.AvatarLink, t => texAvatar.mainTexture = t);
			}
		}
	}
}
