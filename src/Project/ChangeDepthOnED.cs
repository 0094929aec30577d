/*
 * Raises the target widget's depth by one while this object is enabled and lowers it back when it
 * is disabled.
 */
using UnityEngine;

namespace Project
{
	public class ChangeDepthOnED : MonoBehaviour {
		[SerializeField]
		private UIWidget tabObj;
		
		void OnEnable()
		{
			if (tabObj != null)
				tabObj.depth ++;
		}
		
		void OnDisable()
		{
			if (tabObj != null)
				tabObj.depth --;
		}
	}
}
