/*
 * Keeps a pool of serialized masks for random picking. Initialize copies the array into a list and
 * configures each mask. LockMask removes a mask from the pool, and UnlockMask puts it back once
 * and records it as the previously used mask. Destroy destroys every mask in the array, whether it
 * is locked or not.
 */
using Games.MashaDumplings.Core;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Games.MashaDumplings.UI
{
	public class PanelMasks : PanelBase
	{
		/// <summary>
		/// Pairs a MaskController with the serialized direction given to its SetMoveDirrection.
		/// </summary>
		[System.Serializable]
		public class MaskContainer
		{
			[SerializeField]
			private Games.MashaDumplings.Managers.CollectableObjectsManager.Controllers.MaskController mask;

			[SerializeField]
			private Vector3 moveDirrection;

			internal void Initialize ()
			{
				mask.SetMoveDirrection (moveDirrection);
				// Every mask gets the same speed of 1.5.
				mask.SetSpeed (1.5f);
			}

			public Games.MashaDumplings.Managers.CollectableObjectsManager.Controllers.MaskController GetMask ()
			{
				return mask;	
			}

			public Vector3 GetMoveDirrection ()
			{
				return moveDirrection;
			}

			public void MoveBack ()
			{
				mask.MoveBack ();
			}

			public bool IfMovedAside ()
			{
				return mask.IfMovedAside ();
			}

			public void MoveAside ()
			{
				mask.MoveAside ();
			}

			public Vector3 GetDefaultPosition ()
			{
				return mask.GetDefaultPosition ();
			}
		}

		[SerializeField]
		private MaskContainer[] masks;

		private List<MaskContainer> masksList;

		private MaskContainer prevUsedMask;

		protected override void InitializeInherit (GameEngineToken token)
		{
			masksList = masks.ToList ();

			foreach (var mask in masksList) {
				mask.Initialize ();
			}
		}

		protected override void DestroyInherit (GameEngineToken token)
		{
			foreach (var mask in masks) {
				mask.GetMask().Destroy ();
			}
		}

		public MaskContainer GetRandomMask ()
		{
			// Picks only from unlocked masks; if LockMask has emptied the pool, Range(0, 0)
			// returns 0 and the indexer throws.
			return masksList [Random.Range (0, masksList.Count)];
		}

		public List<MaskContainer> GetMasksList ()
		{
			// Returns the live list, so callers see later lock and unlock changes.
			return masksList;
		}

		public void LockMask (MaskContainer mask)
		{
			masksList.Remove (mask);
		}

		public void UnlockMask (MaskContainer mask)
		{
			// The check keeps a mask from entering the pool twice; the previous-mask record is set
			// even if the mask was never locked.
			if (!masksList.Contains(mask)) {
				masksList.Add (mask);
			}

			prevUsedMask = mask;
		}

		public MaskContainer GetPrevMaskContainer ()
		{
			return prevUsedMask;
		}
	}
}
