using UnityEngine;
using Project;

namespace Project.Dialogs
{
	/// <summary>
	/// Включает и выключает целевой объект в зависимости от Dialog.DialogMode
	/// </summary>
	public class DialogModeTargetSwitcher : MonoBehaviour
	{
		[SerializeField] GameObject target;

		// Use this for initialization
		void Start()
		{
		}

		// Update is called once per frame
		void Update()
		{
			if (target != null) {
				UpdateMaskPanelTransparency();
			}
		}

		private void UpdateMaskPanelTransparency()
		{
			if (target == null) {
				return;
			}
			if (target.activeSelf != Dialog.DialogMode) {
				target.SetActive(Dialog.DialogMode);
			}
		}
	}
}
