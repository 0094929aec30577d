/*
 * Lays out the difficulty cards in a grid on Awake and centers the scroll on the card for a given
 * mode. IsFocused treats a card within 0.1 world units of x = 0 as focused.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Views
{
	public class DifficultyListView : MonoBehaviour
	{
		[SerializeField]
		private GameObject container;

		private UICenterOnChild _cOnC;

		private void Awake()
		{
			_cOnC = GetComponentInChildren<UICenterOnChild>();
			
			UIGrid grid = container.GetComponent<UIGrid>();
			
			if (grid != null)
			{
				grid.Reposition();
			}
		}

		public void FocusMode(DifficultyMode mode)
		{
			if (container == null)
			{
				return;
			}

			if (_cOnC == null)
			{
				return;
			}
			
			Transform target = null;

			foreach (Transform obj in container.transform)
			{
				DifficultyView view = obj.gameObject.GetComponent<DifficultyView>();

				if (view != null)
				{
					// There is no break, so when several children share a mode, the last match is
					// centered.
					if (view.Mode == mode)
					{
						target = obj;
					}
				}
			}

			if (target != null)
			{
				_cOnC.CenterOn(target);
			}
		}

	    public bool IsFocused(DifficultyView view)
	    {
            if (view == null) return false;

	        float pos = view.transform.position.x;
	        return pos > -0.10f && pos < 0.10f;
	    }

	    private void DestroyViews()
		{
			if (container == null)
			{
				return;
			}
			
			// Children are collected first so that destroying them does not change the transform
			// being iterated.
			List<GameObject> list = new List<GameObject>();
			
			foreach (Transform child in container.transform)
			{
				list.Add(child.gameObject);
			}

            foreach (var child in list)
			{
				DestroyImmediate(child);
			}
		}
	}
}
