/*
 * Sets the day label's text, and does nothing when no label is assigned.
 */
using UnityEngine;

namespace Project.Views
{
	public class DailyBonusItemView: MonoBehaviour
	{
		[SerializeField]
		private UILabel dayNameLabel;

		public void SetDayName(string text)
		{
			if (dayNameLabel != null)
			{
				dayNameLabel.text = text;
			}
		}
	}
}
