using UnityEngine;

public static class GameObjectExtensions
{
	/// <summary>
	/// Puts the object and all its children on the layer.
	/// </summary>
	public static void SetLayer(this GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
		{
			child.gameObject.SetLayer(layer);
		}
	}
}
