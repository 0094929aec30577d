using System.Collections;
using UnityEngine;

namespace Project.Views
{
	/// <summary>
	/// The prompt shown after a five-star result, a moment after the score has counted up.
	/// </summary>
	public class BeggerController : MonoBehaviour
	{
		public static BeggerController Instance { get; private set; }

		[SerializeField]
		private GameObject begger;

		[SerializeField]
		private float delay = 1f;

		private void Awake()
		{
			Instance = this;
		}

		private void OnDestroy()
		{
			if (Instance == this)
				Instance = null;
		}

		private IEnumerator ShowBegger()
		{
			yield return new WaitForSeconds(delay);
			UIHelper.Activate(begger, true);
		}
	}
}
