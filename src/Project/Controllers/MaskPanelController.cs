/*
 * Each frame, shows a dimming panel when any other panel has a higher sortingOrder than it, and
 * hides it otherwise.
 */
using UnityEngine;
using Project;

namespace Project.Controllers
{
	public class MaskPanelController : MonoBehaviour
	{
		[SerializeField]
		private UIPanel maskPanel;
		
		[SerializeField]
		private float maskAlpha = 0.6f;

		bool _currentValue;
	
		void Start ()
		{
			_currentValue = ( maskPanel != null && maskPanel.gameObject.activeSelf );
		}
	
	    void Update ()
		{
			if( maskPanel != null ) {
				UpdateMaskPanelTransparency ();
			}
		}
		
		private void UpdateMaskPanelTransparency () {
			if (maskPanel == null)
				return;
			
			int panelsCount = 0;
			// The mask goes just below the highest-depth panel among those above it. With none,
			// topDepth stays at -10000 and the mask gets depth -10001.
			int topDepth = -10000;
			foreach (var p in UIPanel.list) {
				if (p == maskPanel)
					continue;
				if ( p.sortingOrder <= maskPanel.sortingOrder ) {
					continue;
				}
				if (topDepth < p.depth) {
					topDepth = p.depth;
				}
				panelsCount ++;
			}
			
			
			bool newValue = panelsCount > 0;
			// Changes apply only when the mask switches between shown and hidden. It is activated
			// before it is made visible, and deactivated only after its alpha and depth are set.
			if ( _currentValue != newValue ) {
				_currentValue = newValue;
				if ( newValue ) {
					maskPanel.gameObject.SetActive(newValue);	
				}
				float targetAlpha = newValue ? maskAlpha : 0f;
				maskPanel.alpha = targetAlpha;
				maskPanel.depth = topDepth - 1;
				if ( !newValue ) {
					maskPanel.gameObject.SetActive(newValue);	
				}
			}
		}
	}
}
