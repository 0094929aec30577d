using UnityEngine;

namespace Project.Views
{
	/// <summary>
	/// The time bonus offer: the balance, the question and the use button.
	/// </summary>
	public class UseBonusView : MonoBehaviour
	{
		[SerializeField]
		private GameObject amountLabel;

		[SerializeField]
		private GameObject textLabel;

		[SerializeField]
		private GameObject useButton;

		public System.Action OnUseBonus { get; set; }

		public int Amount
		{
			set { UIHelper.SetText(amountLabel, value.ToString()); }
		}

		public string Text
		{
			set { UIHelper.SetText(textLabel, value); }
		}

		private void OnEnable()
		{
			UIHelper.AttachOnClick(useButton, HandleUseButtonClick);
		}

		private void OnDisable()
		{
			UIHelper.DetachOnClick(useButton, HandleUseButtonClick);
		}

		private void HandleUseButtonClick(GameObject sender)
		{
			if (OnUseBonus != null)
				OnUseBonus();
		}
	}
}
