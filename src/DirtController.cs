/*
 * Fades a dirt sprite by setting its material's alpha to the given value, with negative values
 * clamped to 0.
 */
using UnityEngine;

public class DirtController : MonoBehaviour
{
	private SpriteRenderer _spriteRenderer;

	void Start ()
	{
		_spriteRenderer = GetComponent<SpriteRenderer> ();

	}

	public void SetState (float value)
	{
		Color c = _spriteRenderer.material.color;
		c.a = Mathf.Max (0f, value);
		_spriteRenderer.material.SetColor ("_Color", c);
	}
}
