/*
 * On click, passes focus to the configured target object through Control.
 */
using UnityEngine;

namespace Project.Actions
{
	public class FocusToAction : MonoBehaviour
	{
		[SerializeField]
		private GameObject target;

		private void OnClick()
		{
			Control.FocusControl(target);
		}
	}
}
