/*
 * Lists the current leaderboard in an NGUI grid and switches between loading, available and
 * not-available panels. While enabled, it listens to Leaderboard's static events. The start of an
 * update only swaps the panels; the end of an update rebuilds the rows.
 */
using UnityEngine;

using Project.Social;

namespace Project.Views
{
	public class LeaderboardView : MonoBehaviour
	{
		[SerializeField]
		private GameObject itemPrefab;
		[SerializeField]
		private GameObject invitePrefab;
		[SerializeField]
		private UIGrid grid;
		[SerializeField]
		private GameObject loadingUI;
		[SerializeField]
		private GameObject availableUI;
		[SerializeField]
		private GameObject notAvailableUI;
		
		// Use this for initialization
		void Start ()
		{
		}

		void OnEnable()
		{
			Leaderboard.OnBeginUpdate += HandleOnBeginUpdate;
			Leaderboard.OnUpdated += HandleOnUpdated;

			UpdateUI();
			UpdateView();
		}

		void OnDisable()
		{
			Leaderboard.OnBeginUpdate -= HandleOnBeginUpdate;
			Leaderboard.OnUpdated -= HandleOnUpdated;
		}

		private void HandleOnBeginUpdate()
		{
			UpdateUI();
		}
		
		private void HandleOnUpdated()
		{
			UpdateView();
		}

		private void UpdateUI()
		{
			// Exactly one panel is active: not-available without social data, loading during an
			// update, and available otherwise.
			UIHelper.Activate(notAvailableUI, !SocialData.IsAvailable());
			UIHelper.Activate(loadingUI, SocialData.IsAvailable() && Leaderboard.Current.IsUpdating());
			UIHelper.Activate(availableUI, SocialData.IsAvailable() && !Leaderboard.Current.IsUpdating());
		}
		
		public void UpdateView()
		{
			UpdateUI();
			
			DestroyItems();
			
			if(grid == null)
			{
				return;
			}
			
			if(itemPrefab == null)
			{
				return;
			}
			
			Debug.Log("LeaderboardView: Refreshing Items");

			// Adds one row per score in the board's current order, followed by the invite row,
			// before the grid lays them out.
			foreach(LeaderboardScore score in Leaderboard.Current.GetScores())
			{
				GameObject item = NGUITools.AddChild(grid.gameObject, itemPrefab);
				LeaderboardScoreView scoreView = item.GetComponent<LeaderboardScoreView>();
				if(scoreView != null)
				{
					scoreView.SetScore(score);
				}
			}
			
			if(invitePrefab != null)
			{
				NGUITools.AddChild(grid.gameObject, invitePrefab);
			}
			
			grid.Reposition();
		}

		private void DestroyItems()
		{
			if(grid == null)
			{
				return;
			}

			System.Collections.Generic.List<Transform> children = grid.GetChildList();
			// Children are collected before detaching, so the loop walks its own list. Detaching
			// empties the grid before the new rows are added.
			grid.transform.DetachChildren();

			foreach(Transform t in children)
			{
				DestroyImmediate(t.gameObject);
			}
		}
	}
}
