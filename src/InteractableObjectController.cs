using UnityEngine;

/// <summary>
/// Flash overlay of an interactable object. When its step starts, the overlay takes the look of the
/// step's active renderer and is drawn just above it.
/// </summary>
public class InteractableObjectController : MonoBehaviour
{
	public SpriteRenderer flashRenderer;

	public void ReinitFlash(SpriteRenderer source)
	{
		if (flashRenderer == null || source == null)
		{
			return;
		}
		flashRenderer.sprite = source.sprite;
		flashRenderer.sortingLayerName = source.sortingLayerName;
		flashRenderer.sortingOrder = source.sortingOrder + 1;
		flashRenderer.transform.position = source.transform.position;
		flashRenderer.transform.rotation = source.transform.rotation;
	}
}
