using UnityEngine;

namespace Project.Views
{
	/// <summary>
	/// The medal of a leaderboard place: one object per medal, the first for rank 1; ranks without
	/// a medal show none.
	/// </summary>
	public class MedalView : MonoBehaviour
	{
		[SerializeField]
		private GameObject[] medals;

		[SerializeField]
		private GameObject rankLabel;

		public void SetRank(int rank)
		{
			if (medals != null)
			{
				for (int i = 0; i < medals.Length; i++)
					UIHelper.Activate(medals[i], i == rank - 1);
			}
			UIHelper.SetText(rankLabel, rank.ToString());
		}
	}
}
