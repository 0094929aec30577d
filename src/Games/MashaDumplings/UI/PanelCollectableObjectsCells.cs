using Games.MashaDumplings.Core;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.Managers.CollectableObjectsManager.Settings;
using UnityEngine;

namespace Games.MashaDumplings.UI
{
	/**
	 * Class <c>PanelCollectableObjectsCells</c> is a class extending global panel to control cells to collect objects.
	 */
	public class PanelCollectableObjectsCells : PanelBase
	{
		private CollectableObjectsSettings collectableObjectsSettings;
		
		[SerializeField] 
		private Transform cell1;
		[SerializeField] 
		private Transform cell2;

		/// <summary>
		/// -1 means the cell is empty.
		/// </summary>
		private int cell1Sid;
		private int cell2Sid;
		
		// [PanelBase] Function specific to Global Panel. Called when the panel is being loaded.
		protected override void InitializeInherit(GameEngineToken token) {
			collectableObjectsSettings = GameEngine.GameEngine.GetInstance().GetSettings<CollectableObjectsSettings>();
			
			cell1Sid = -1;
			cell2Sid = -1;
		}

		// [PanelBase] Function specific to Global Panel. Called when the panel is being destroyed.
		protected override void DestroyInherit(GameEngineToken token) {
		}

		// Function <c>CreateCollectableObjectGlow</c> creates CollectableObject glow effect on cell and return Transfrom of created glow effect.
		public Transform CreateCollectableObjectGlow(int sid, Transform cell) {
			// Any transform other than cell1 is treated as cell2.
			if (cell == cell1) {
				cell1Sid = sid;
			}
			else {
				cell2Sid = sid;
			}
			
			// The glow for this sid is created as a child of the cell.
			Transform newGlowEffect = BRITETIX_Helper.Instantiate(collectableObjectsSettings.GetObjectGlowPrefab(sid), cell);
			return newGlowEffect;
		}

		// Function <c>GetCell</c> returns available cell by sid or null.
		public Transform GetCell(int sid) {
			// cell1 is checked first, so if both cells hold the same sid, cell1 is returned.
			if (cell1Sid == sid) {
				return cell1;
			}
			if (cell2Sid == sid) {
				return cell2;
			}
			return null;
		}
		
		// Function <c>RestCell</c> resets cell for empty state.
		public void RestCell(int sid) {
			// Only one cell is cleared per call; cell1 takes priority when both hold the sid.
			if (cell1Sid == sid) {
				cell1Sid = -1;
			}
			else if (cell2Sid == sid) {
				cell2Sid = -1;
			}
		}
		
		// Function <c>GetCell1Transform</c> returns cell1 Transfrom.
		public Transform GetCell1Transform() {
			return cell1;
		}
		
		// Function <c>GetCell2Transform</c> returns cell2 Transfrom.
		public Transform GetCell2Transform() {
			return cell2;
		}
	}
}
