/*
 * Copies a draw order from the nearest ancestor Renderer, or else from a UIWidget, onto this
 * object's renderer once at Start, putting it ten steps above.
 */
using UnityEngine;

public class FixSortOrderBehaviour : MonoBehaviour
{
	private Renderer m_renderer;

	private void Awake()
	{
		this.m_renderer = renderer;
	}

	private void Start()
	{
		this.updateSorting();
	}
	
	private void LateUpdate()
	{

	}


	private void updateSorting()
	{
		if (this.m_renderer == null)
		{
			return;
		}
		
		// Needs a parent transform.
		GameObject parentObject = transform.parent.gameObject;
		Renderer parentRenderer = parentObject.GetComponentInParent<Renderer>();

		if (parentRenderer != null)
		{
			m_renderer.sortingLayerID = parentRenderer.sortingLayerID;
			m_renderer.sortingOrder = parentRenderer.sortingOrder + 10;
		}
		else
		{
			UIWidget parentWidget = parentObject.GetComponentInParent<UIWidget>();
			if (parentWidget != null)
			{
				m_renderer.sortingLayerID = 0;
				// A widget depth of 3 on a panel with order 20 gives 33.
				m_renderer.sortingOrder = parentWidget.depth + parentWidget.panel.sortingOrder + 10;
			}
		}
	}
}
