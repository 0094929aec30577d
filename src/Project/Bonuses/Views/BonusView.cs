/*
 * Holds a bonus reference. GetView returns the first BonusView on the target or its children, and
 * null for a null target.
 */
using UnityEngine;

namespace Project.Bonuses.Views
{
	public class BonusView : MonoBehaviour
	{
		public BonusInfo Bonus { get; set; }
		
		void Start()
		{
		}

		public void UpdateView()
		{
		}

		public static BonusView GetView(GameObject target)
		{
			if(target == null)
				return null;

			return target.GetComponentInChildren<BonusView>();
		}
	}
}
