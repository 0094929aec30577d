/*
 * Each frame, moves its UIPanel one depth below the highest-depth other panel. If no UIPanel is
 * attached, the component removes itself.
 */
using UnityEngine;

namespace Project.UI {
	public class MaskPanel : MonoBehaviour {
		UIPanel _panel;
		
		void Awake() {
			_panel = GetComponent<UIPanel>();
			if (_panel == null) {
				Destroy(this);
				return;
			}
		}
		
		void Start() {
			updatePanelTransparency();
		}
		
	    void Update () {
			if ( _panel != null) {
				updatePanelTransparency();
			}
		}
		
		void updatePanelTransparency() {
			if (_panel == null)
				return;

			int topDepth = -1;
			foreach (var p in UIPanel.list) {
				if (p == _panel)
					continue;
				if (topDepth < p.depth) {
					topDepth = p.depth;
				}
			}
            // With other panels at depths 3 and 7 the panel goes to 6; if none is above 0, the
            // depth is left unchanged.
            if (topDepth > 0) {
                _panel.depth = topDepth - 1;
            }
		}
	}
}
