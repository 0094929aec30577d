using System.Collections.Generic;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.Managers.CollectableObjectsManager.Controllers;
using Games.MashaDumplings.Managers.CollectableObjectsManager.Settings;
using System.Linq;
using Games.MashaDumplings.Core;
using UnityEngine;

namespace Games.MashaDumplings.UI
{
	/**
	 * Class <c>PanelCollectableObjects</c> is a class extending global panel to create collectable objects.
	 */
	public class PanelCollectableObjects : PanelBase
	{
		/// <summary>
		/// Pairs a prefab with its index in the settings list; the sid identifies its type.
		/// </summary>
		private class CollectableObject
		{
			public Transform prefab;
			public int sid;
			
			public CollectableObject(Transform prefab, int sid) {
				this.prefab = prefab;
				this.sid = sid;
			}
		}
		
		private CollectableObjectsSettings collectableObjectsSettings;
		
		/// <summary>
		/// Holds the full list and is never changed after loading; used to find entries by sid.
		/// </summary>
		private List<CollectableObject> allCollectableObjects;
		/// <summary>
		/// Prefabs not on screen yet; each is taken out when spawned and added back when unlocked,
		/// so no two are on screen at once.
		/// </summary>
		private List<CollectableObject> availableCollectableObjects;
		private List<CollectableObjectsController> createdCollectableObjectsControllers;

		
		// [PanelBase] Function specific to Global Panel. Called when the panel is being loaded.
		protected override void InitializeInherit(GameEngineToken token) {
			collectableObjectsSettings = GameEngine.GameEngine.GetInstance().GetSettings<CollectableObjectsSettings>();
			
			allCollectableObjects = new List<CollectableObject>();
			availableCollectableObjects = new List<CollectableObject>();
			createdCollectableObjectsControllers = new List<CollectableObjectsController>();

			// The sid is the position in the settings list, so reordering prefabs changes every
			// sid.
			int i = 0;
			foreach (Transform objectPrefab in collectableObjectsSettings.GetObjectPrefabs()) {
				allCollectableObjects.Add(new CollectableObject(objectPrefab, i));
				// A separate object is added to each list, so removing an entry from the available
				// list leaves the full list unchanged.
				availableCollectableObjects.Add(new CollectableObject(objectPrefab, i));
				i++;
			}
		}

		// [PanelBase] Function specific to Global Panel. Called when the panel is being destroyed.
		protected override void DestroyInherit(GameEngineToken token) {
			// Searches the whole scene, not just this panel's list, so every collectable
			// controller is destroyed.
			CollectableObjectsController[] collectableObjectsControllers = FindObjectsOfType<CollectableObjectsController>();
			foreach (CollectableObjectsController collectableObjectsController in collectableObjectsControllers) {
				Destroy(collectableObjectsController.GetGameObject());
			}
		}

		// Function <c>FindCollectableObject</c> returns available CollectableObject by its sid.
		private CollectableObject FindCollectableObject(int sid) {
			// Returns null for a sid not in the settings list.
			return allCollectableObjects.FirstOrDefault(cO => cO.sid == sid);
		}
		
		// Function <c>CreateCollectableObject</c> returns random collectable object controller or null if no available objects.
		public CollectableObjectsController CreateCollectableObject() {
			// Returns null once every prefab is on screen.
			if (availableCollectableObjects.Count == 0)
				return null;
			
			int indexAvailablePrefab = Random.Range(0, availableCollectableObjects.Count);
			CollectableObject collectableObject = availableCollectableObjects[indexAvailablePrefab];
			// Removing the entry keeps the same type from being spawned again until it is
			// unlocked.
			availableCollectableObjects.RemoveAt(indexAvailablePrefab);
			
			CollectableObjectsController newCollectableObjectsController = BRITETIX_Helper.Instantiate(collectableObject.prefab, GetTransform()).gameObject.AddComponent<CollectableObjectsController>();
			newCollectableObjectsController.SetSid(collectableObject.sid);
			createdCollectableObjectsControllers.Add(newCollectableObjectsController);

			return newCollectableObjectsController;
		}
		
		// Function <c>UnlockCollectableObject</c> unlocks collectable object by its sid.
		public void UnlockCollectableObject(int sid, CollectableObjectsController collectableObjectsController) {
			// No check is made for duplicates, so unlocking the same sid twice adds it to the
			// available list twice.
			availableCollectableObjects.Add(FindCollectableObject(sid));
			createdCollectableObjectsControllers.Remove(collectableObjectsController);
		}
		
		// Function <c>GetRandomCollectableObjectsController</c> returns random created available CollectableObjectsController or null if no available controller.
		public CollectableObjectsController GetRandomCollectableObjectsController() {
			if (createdCollectableObjectsControllers.Count == 0)
				return null;
			// The picked controller is removed, so it will not be returned again.
			CollectableObjectsController collectableObjectsController = createdCollectableObjectsControllers[Random.Range(0, createdCollectableObjectsControllers.Count)];
			createdCollectableObjectsControllers.Remove(collectableObjectsController);
			return collectableObjectsController;
		}

		// Function <c>ReturnCollectableObjectsController</c> puts a picked controller back, so it can be picked again.
		public void ReturnCollectableObjectsController(CollectableObjectsController collectableObjectsController) {
			createdCollectableObjectsControllers.Add(collectableObjectsController);
		}
	}
}
