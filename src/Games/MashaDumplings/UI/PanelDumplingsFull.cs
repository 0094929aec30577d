/*
 * Creates glow objects on the panel: Initialize caches the collectable-object settings, then
 * CreateCollectableObjectGlow passes the glow prefab for the given sid, the panel transform and
 * the zero vector to BRITETIX_Helper.Instantiate and returns the result.
 */
namespace Games.MashaDumplings.UI
{
	using GameEngine;
	using Core;
	using UnityEngine;
	using Project.UI;
	using Managers;
	using Managers.CollectableObjectsManager.Settings;

	public class PanelDumplingsFull : PanelBase
	{
		private CollectableObjectsSettings collectableObjectsSettings;

		protected override void InitializeInherit (GameEngineToken token)
		{
			collectableObjectsSettings = GameEngine.GetInstance ().GetSettings<CollectableObjectsSettings> ();
		}

		protected override void DestroyInherit (GameEngineToken token)
		{
			
		}

		public Transform CreateCollectableObjectGlow (int sid)
		{
			var trans = BRITETIX_Helper.Instantiate (collectableObjectsSettings.GetObjectGlowPrefab(sid), GetTransform(), Vector3.zero);

			return trans;
		}
	}
}
