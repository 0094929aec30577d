using System;
using System.Collections.Generic;
using System.Linq;
using Games.MashaDumplings.Core;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.GameEngine.Managers.DumplingsManager.Controllers;
using Games.MashaDumplings.Managers.DumplingsManager.Settings;
using UnityEngine;

namespace Games.MashaDumplings.UI
{
	/// <summary>
	/// Places dumplings at the spawn positions set in the inspector: each pops up from its hide
	/// point to its show point, and its position is free again once it has left it.
	/// </summary>
	public class PanelDumplings : PanelBase
	{
		/// <summary>
		/// One place a dumpling pops up at: both points are children of this panel.
		/// </summary>
		[Serializable]
		public class SpawnPosition
		{
			public Transform showPoint;

			public Transform hidePoint;

			private DumplingController dumplingController;

			public bool IfFree()
			{
				return dumplingController == null;
			}

			public void Take(DumplingController value)
			{
				dumplingController = value;
			}

			public void Free(DumplingController value)
			{
				if (dumplingController == value)
				{
					dumplingController = null;
				}
			}
		}

		public SpawnPosition[] spawnPositions;

		private DumplingsSettings dumplingsSettings;

		protected override void InitializeInherit (GameEngineToken token)
		{
			dumplingsSettings = GameEngine.GameEngine.GetInstance().GetSettings<DumplingsSettings>();
			foreach (SpawnPosition spawnPosition in spawnPositions)
			{
				spawnPosition.Take(null);
			}
		}

		protected override void DestroyInherit (GameEngineToken token)
		{

		}

		/// <summary>
		/// A golden dumpling uses the golden prefab; an extra golden one is a golden clock
		/// dumpling. The manager keeps the live count within the number of positions.
		/// </summary>
		public DumplingController CreateDumpling (bool isGolden, bool isExtraGolden)
		{
			List<SpawnPosition> freePositions = spawnPositions.Where(position => position.IfFree()).ToList();
			SpawnPosition spawnPosition = freePositions[UnityEngine.Random.Range(0, freePositions.Count)];

			Transform prefab = (isGolden || isExtraGolden) ? dumplingsSettings.GetDumplingGoldenPrefab() : dumplingsSettings.GetDumplingPrefab();
			DumplingController dumplingController = BRITETIX_Helper.Instantiate(prefab, GetTransform(), spawnPosition.hidePoint.localPosition).gameObject.AddComponent<DumplingController>();
			dumplingController.SetGolden(isGolden).SetHidePosition(spawnPosition.hidePoint.localPosition);
			if (isExtraGolden)
			{
				dumplingController.ActivateTimerBehaviour();
			}
			dumplingController.SetSpawnPosition(spawnPosition);
			spawnPosition.Take(dumplingController);
			// A collected dumpling leaves for the pan, a missed one hides and goes.
			dumplingController.OnCollectEvent += ListenerDumplingLeftEvent;
			dumplingController.OnDestroyEvent += ListenerDumplingLeftEvent;
			dumplingController.Show(spawnPosition.showPoint.localPosition);

			return dumplingController;
		}

		private void ListenerDumplingLeftEvent (DumplingController script)
		{
			script.spawnPosition.Free(script);
		}
	}
}
