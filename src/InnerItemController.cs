using UnityEngine;

/// <summary>
/// One look of a two-state item (idle or finished); the item cross-fades its looks through SetAlpha.
/// </summary>
public class InnerItemController : MonoBehaviour
{
	public void SetAlpha(float alpha)
	{
		foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
		{
			Color c = spriteRenderer.color;
			c.a = alpha;
			spriteRenderer.color = c;
		}
	}
}
