using Games.MashaDumplings.GameEngine;
using System;
using UnityEngine;

namespace Games.MashaDumplings.UI
{
	/**
	 * Class <c>CanvasBase</c> is base class to work with Global Panels.
	 */
	public abstract class CanvasBase : MonoBehaviour
	{
		/// <summary>
		/// Filled by FindPanels; Initialize and GetPanel require it to have run first.
		/// </summary>
		private PanelBase[] panels;
		private bool isInitialized;

		private Transform hashTransform;
		private GameObject hashGameObject;

		// [CanvasBase] Function specific to Global Panels. Called when the panel is being loaded.
		protected abstract void InitializeInherit(GameEngineToken token);

		// [CanvasBase] Function specific to Global Panels. Called when the panel is being destroyed.
		protected abstract void DestroyInherit(GameEngineToken token);

		// Function <c>FindPanels</c> triggers when created to initialize all the panels found in this canvas.
		public void FindPanels(GameEngineToken token) {
			// Passing true also collects panels on inactive objects, so hidden panels still get
			// initialized.
			panels = GetGameObject().GetComponentsInChildren<PanelBase>(true);
		}

		// Function <c>Initialize</c> triggers when the panel is being loaded.
		public void Initialize(GameEngineToken token) {
			// Child panels are initialized before the canvas itself, so InitializeInherit can use
			// them.
			if (!isInitialized) {   // start up code
				foreach (PanelBase panel in panels) {
					panel.Initialize(token);
				}
				InitializeInherit(token);
			}
			isInitialized = true;
		}

		// Function <c>Destroy</c> triggers when the panel is being destroyed.
		public void Destroy(GameEngineToken token) {
			// The flag is cleared first, so a later Initialize runs the full setup again.
			isInitialized = false;
			if (panels != null) {
				foreach (PanelBase panel in panels) {
					panel.Destroy(token);
				}
			}
			DestroyInherit(token);
		}

		// Function <c>IfInitialized</c> returns is this panel initialized.
		public bool IfInitialized() {
			return isInitialized;
		}

		// Function <c>GetTransform</c> returns variable with UnityEngine.Transform type (with hash support).
		public Transform GetTransform() {
			return hashTransform ?? (hashTransform = transform);
		}

		// Function <c>GetGameObject</c> returns variable with UnityEngine.GameObject type (with hash support).
		public GameObject GetGameObject() {
			return hashGameObject ?? (hashGameObject = gameObject);
		}

		// Function <c>GetPanel</c> returns panel with type T from this canvas.
		public T GetPanel<T>() where T : PanelBase {
			foreach (PanelBase panel in panels) {
				if (panel is T) {
					// Returns the first panel of type T; with several panels of the same type the
					// rest are never returned.
					return (T)panel;
				}
			}
			// Null means the canvas holds no panel of that type.
			return null;
		}
	}
}
