/*
 * Mirrors the public selected flag onto two optional state objects every frame. Setting the flag
 * directly or through SelectObject shows the matching state by the next Update.
 */
using UnityEngine;

namespace Project
{
	public class SelectableElement : MonoBehaviour
	{
		public bool selected;
		[SerializeField]
		private GameObject selectedState;
		[SerializeField]
		private GameObject unselectedState;
		
		// Use this for initialization
		void Start () 
		{
			UpdateState();
		}
		
		// Update is called once per frame
		void Update () 
		{
			UpdateState();
		}
		
		private void UpdateState()
		{
			// SetActive is called only when the state differs, so an unchanged state is not set
			// again every frame.
			if (selectedState != null && selectedState.activeSelf != selected)
			{
				selectedState.SetActive(selected);
			}

			if (unselectedState != null && unselectedState.activeSelf == selected)
			{
				unselectedState.SetActive(!selected);
			}
		}
		
		public bool IsSelected()
		{
			return selected;
		}
		
		public static void SelectObject(GameObject obj, bool value)
		{
			if (obj == null)
			{
				return;
			}
			
			var element = obj.GetComponent<SelectableElement>();
			
			if (element != null)
			{
				element.selected = value;
			}
		}
		
		/// <summary>
		/// An object that is null or lacks this component counts as not selected.
		/// </summary>
		public static bool IsObjectSelected(GameObject obj)
		{
			if (obj == null)
			{
				return false;
			}
			
			var element = obj.GetComponent<SelectableElement>();
			
			if (element != null)
			{
				return element.selected;
			}
			
			return false;
		}
	}
}
