/*
 * Base for UI canvases that gathers every PanelBase beneath it and forwards lifecycle calls to
 * them. FindPanels must run before Initialize or GetPanel, since the panel array is null until
 * then. Initialize sets up the panels and then the subclass, once; Destroy tears down the panels
 * and the subclass and clears the flag so Initialize can run again.
 */
using System;
using UnityEngine;

using Games.MashaBerries.GameEngine;

namespace Games.MashaBerries.UI
{
	public abstract class CanvasBase : MonoBehaviour
	{
		private PanelBase[] panels;

		private bool isInitialized;
		private Transform hashTransform;
		private GameObject hashGameObject;

		protected abstract void InitializeInherit(GameEngineToken token);
		protected abstract void DestroyInherit(GameEngineToken token);

		public void FindPanels(GameEngineToken token)
		{
			// The true argument includes inactive children, so hidden panels are found too.
			this.panels = this.GetGameObject().GetComponentsInChildren<PanelBase>(true);
		}

		public void Initialize(GameEngineToken token)
		{
			if (this.isInitialized == false)
			{
				// Panels are initialized before the subclass hook, so InitializeInherit can use
				// them.
				foreach (var panel in this.panels)
				{
					panel.Initialize(token);
				}

				this.InitializeInherit(token);
			}

			this.isInitialized = true;
		}

		public void Destroy(GameEngineToken token)
		{
			// Cleared first so the canvas can be initialized again after teardown.
			this.isInitialized = false;

			// Null when FindPanels never ran; Destroy then calls only the subclass hook.
			if (this.panels != null)
			{
				foreach (var panel in this.panels)
				{
					panel.Destroy(token);
				}
			}

			this.DestroyInherit(token);
		}

		public bool IfInitialized()
		{
			return this.isInitialized;
		}

		public Transform GetTransform()
		{
			return this.hashTransform ?? (this.hashTransform = this.transform);
		}

		public GameObject GetGameObject()
		{
			return this.hashGameObject ?? (this.hashGameObject = this.gameObject);
		}

		/// <summary>
		/// Returns the first panel that is a T or derives from it, in GetComponentsInChildren
		/// order, or null if none is.
		/// </summary>
		public T GetPanel<T>() where T : PanelBase
		{
			foreach (var panel in this.panels)
			{
				if (panel is T)
				{
					// The type test above guarantees this is a plain reference cast.
					return (T) panel;
				}
			}

			return null;
		}
	}
}
