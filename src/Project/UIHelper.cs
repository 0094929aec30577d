using UnityEngine;

namespace Project
{
	/// <summary>
	/// Null-safe shortcuts for the NGUI widgets that views and controllers keep as optional fields.
	/// </summary>
	public static class UIHelper
	{
		public static void Activate(GameObject target, bool active)
		{
			if (target != null)
				target.SetActive(active);
		}

		public static void Activate(GameObject[] targets, bool active)
		{
			if (targets == null)
				return;
			foreach (GameObject target in targets)
				Activate(target, active);
		}

		public static void SetText(GameObject target, string text)
		{
			UILabel label = target != null ? target.GetComponent<UILabel>() : null;
			if (label != null)
				label.text = text;
		}

		public static void SetText(UILabel label, string text)
		{
			if (label != null)
				label.text = text;
		}

		public static void SetTexture(GameObject target, Texture texture)
		{
			UITexture view = target != null ? target.GetComponent<UITexture>() : null;
			if (view != null)
				view.mainTexture = texture;
		}

		public static void SetEnabled(GameObject target, bool enabled)
		{
			UIWidget widget = target != null ? target.GetComponent<UIWidget>() : null;
			if (widget != null)
				widget.enabled = enabled;
		}

		public static void AttachOnClick(GameObject target, UIEventListener.VoidDelegate handler)
		{
			if (target != null)
				UIEventListener.Get(target).onClick += handler;
		}

		public static void DetachOnClick(GameObject target, UIEventListener.VoidDelegate handler)
		{
			if (target != null)
				UIEventListener.Get(target).onClick -= handler;
		}
	}
}
