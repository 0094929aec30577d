/*
 * Spawns a copy of prefab each time the NGUI button is clicked, and listens for clicks only while
 * enabled.
 */
using UnityEngine;

namespace Project.Actions
{
	public class InstantiateOnClick : MonoBehaviour
	{
		[SerializeField]
		private GameObject button;
		[SerializeField]
		private GameObject prefab;
		
		/// <summary>
		/// Awake runs before the first OnEnable, so the default button is set before subscribing.
		/// </summary>
		void Awake()
		{
			if(button == null)
			{
				button = this.gameObject;
			}
		}
		
		void OnEnable()
		{
			if(button != null)
			{
				UIEventListener.Get(button).onClick += OnButtonClick;
			}
		}
		
		void OnDisable()
		{
			if(button != null)
			{
				UIEventListener.Get(button).onClick -= OnButtonClick;
			}
		}
		
		private void OnButtonClick(GameObject obj)
		{
			if(prefab != null)
			{
				Instantiate(prefab);
			}
		}
	}
}
