using UnityEngine;

namespace Project.Controllers
{
	public class CupSceneController : MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
			// Marks the leaderboard expired so the sync reloads it on its next update.
			Leaderboard.Current.Refresh();
		}
	}
}
