/*
 * Spawns timer objects on the panel. Initialize must run first to fetch the timer settings;
 * CreateTimer then passes the settings' timer prefab, the panel transform and one serialized
 * position to BRITETIX_Helper.Instantiate and attaches a TimerController to the result.
 */
namespace Games.MashaDumplings.UI
{
	using GameEngine;
	using GameEngine.Managers.TimerManager;
	using GameEngine.Managers.TimerManager.Controllers;
	using Core;
	using UnityEngine;
	using Project.UI;
	using Managers;
	using Managers.TimerManager.Settings;

	public class PanelCollectibleTimer : PanelBase
	{
		[SerializeField]
		private Transform[] timerPositions;

		private TimerManagerSettings timerManagerSettings;

		protected override void InitializeInherit (GameEngineToken token)
		{
			timerManagerSettings = GameEngine.GetInstance ().GetSettings<TimerManagerSettings> ();
		}

		protected override void DestroyInherit (GameEngineToken token)
		{
			
		}

		public TimerController CreateTimer ()
		{
			// Only the local position is used, and the integer Range excludes its upper bound, so
			// with three positions the index is 0, 1 or 2.
			Vector3 sp = timerPositions [Random.Range (0, timerPositions.Length)].localPosition;
			var obj = BRITETIX_Helper.Instantiate (timerManagerSettings.GetTimerPrefab (), GetTransform(), sp);
			var timer = obj.gameObject.AddComponent<TimerController>();

			return timer;
		}
	}
}
