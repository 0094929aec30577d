/*
 * Runs one configured action on a target object whenever an NGUI button is clicked: clone it,
 * destroy it, enable it, disable it or toggle it. The click handler is attached through
 * UIEventListener while the component is enabled and removed when it is disabled.
 */
using UnityEngine;

namespace Project.Actions
{
	public class DoTargetActionOnClick : MonoBehaviour
	{
		[SerializeField]
		private GameObject	button;
		[SerializeField]
		private GameObject	target;
		[SerializeField]
		private TargetActionType	actionType = TargetActionType.None;
		
		// Use this for initialization
		void Start ()
		{
			// Defaults to this object. OnEnable applies the same default, since the first
			// OnEnable runs before Start.
			if(button == null)
			{
				button = this.gameObject;
			}
		}
		
		// Update is called once per frame
		void Update ()
		{
		
		}

		void OnEnable()
		{
			if(button == null)
			{
				button = this.gameObject;
			}
			if(button != null)
			{
				UIEventListener.Get(button).onClick += OnButtonClick;
			}
		}
		
		void OnDisable()
		{
			// Removing the handler here stops repeated enable cycles from stacking duplicate
			// subscriptions on the same listener.
			if(button != null)
			{
				UIEventListener.Get(button).onClick -= OnButtonClick;
			}
		}

		private void OnButtonClick(GameObject obj)
		{
			if(target == null)
			{
				return;
			}

			// If actionType is None, or target is missing, nothing changes.
			if(actionType == TargetActionType.Instantiate)
			{
				Instantiate(target);
			}
			else if(actionType == TargetActionType.Destroy)
			{
				GameObject.Destroy(target);
			}
			else if(actionType == TargetActionType.Enable)
			{
				target.SetActive(true);
			}
			else if(actionType == TargetActionType.Disable)
			{
				target.SetActive(false);
			}
			else if(actionType == TargetActionType.Toggle)
			{
				// Uses activeSelf, so a target under an inactive parent still flips its own flag.
				target.SetActive(!target.activeSelf);
			}
		}

		private enum TargetActionType
		{
			None			= 0,
			Instantiate		= 1,
			Destroy			= 2,
			Enable			= 3,
			Disable			= 4,
			Toggle			= 5
		}
	}
}
