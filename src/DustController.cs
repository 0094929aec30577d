using UnityEngine;

/// <summary>
/// Dirt layer (dust, or the water left on a rinsed dish) that a washer wipes off pixel by pixel along
/// its path; the washer is finished once CompletePixelRation of the layer's opaque pixels are gone.
/// Twin of DishSoapController, which reveals its layer instead.
/// </summary>
public class DustController : BaseDustController
{
	[Range(0f, 1f)]
	public float CompletePixelRation = 0.9f;

	private SpriteRenderer _spriteRenderer;
	private Texture2D _newTex;
	private Color32[] _beforeTutorialPixels;

	private int pixelWidth;
	private int pixelHeight;
	private int unitsToPixels;

	private int _donePixelsCount;
	private int _beforeTutorialPixelCount;
	private int _targetPixelsCount;

	private bool _isTutorial;

	void Start()
	{
		_spriteRenderer = GetComponent<SpriteRenderer>();
		Texture2D source = _spriteRenderer.sprite.texture;
		// A copy, so wiping never changes the shared sprite texture.
		_newTex = new Texture2D(source.width, source.height, TextureFormat.RGBA32, false);
		_newTex.SetPixels32(source.GetPixels32());
		_newTex.Apply();

		foreach (Color32 pixel in _newTex.GetPixels32())
		{
			if (pixel.a > 0)
			{
				_targetPixelsCount++;
			}
		}
		// 1000 opaque pixels with the ratio 0.9 give a target of 900.
		_targetPixelsCount = (int)(_targetPixelsCount * CompletePixelRation);
		_beforeTutorialPixels = _newTex.GetPixels32();

		_spriteRenderer.sprite = Sprite.Create(_newTex, _spriteRenderer.sprite.rect, new Vector2(0.5f, 0.5f));
		Prepare();
	}

	public void SetLayer(string name)
	{
		_spriteRenderer.sortingLayerName = name;
	}

	public void SetAlpha(float alpha)
	{
		Color c = _spriteRenderer.color;
		c.a = alpha;
		_spriteRenderer.color = c;
	}

	public void Prepare()
	{
		pixelWidth = (int)_spriteRenderer.sprite.rect.width;
		pixelHeight = (int)_spriteRenderer.sprite.rect.height;

		// Same conversion as DishSoapController: 200 px over 2 units at scale 1 gives 100.
		unitsToPixels = (int)((pixelWidth / _spriteRenderer.bounds.size.x) * transform.localScale.x);
	}

	public override void SetState(Vector3 prevPosition, Vector3 position)
	{
		Vector2 from = ToPixel(prevPosition);
		Vector2 to = ToPixel(position);

		// One wipe of the washer's radius per pixel of the path.
		int steps = Mathf.Max(1, Mathf.RoundToInt(Vector2.Distance(from, to)));
		for (int i = 0; i <= steps; i++)
		{
			Wipe(Vector2.Lerp(from, to, (float)i / steps));
		}

		// Finishes once; the rest of the layer is then wiped at once.
		if (_donePixelsCount >= _targetPixelsCount && !_isTutorial && !Washer.IsFinished)
		{
			FxManager.GetInstance().Emit("stars", Washer.transform.position, 25);
			Washer.IsFinished = true;

			_newTex.SetPixels32(new Color32[_newTex.width * _newTex.height]);
		}
		_newTex.Apply();
	}

	private Vector2 ToPixel(Vector3 position)
	{
		position.z = transform.position.z;
		position = transform.InverseTransformPoint(position);
		// Centring makes local 0 the middle pixel.
		return new Vector2(position.x * unitsToPixels + pixelWidth / 2, position.y * unitsToPixels + pixelHeight / 2);
	}

	private void Wipe(Vector2 center)
	{
		int radius = Washer.radius;
		int cx = Mathf.RoundToInt(center.x);
		int cy = Mathf.RoundToInt(center.y);
		for (int x = cx - radius; x <= cx + radius; x++)
		{
			for (int y = cy - radius; y <= cy + radius; y++)
			{
				if (x < 0 || x >= pixelWidth || y < 0 || y >= pixelHeight)
				{
					continue;
				}
				if ((x - cx) * (x - cx) + (y - cy) * (y - cy) > radius * radius)
				{
					continue;
				}
				// Only pixels still showing count, so repeat passes add nothing.
				Color pixel = _newTex.GetPixel(x, y);
				if (pixel.a > 0)
				{
					pixel.a = 0f;
					_newTex.SetPixel(x, y, pixel);
					_donePixelsCount++;
				}
			}
		}
	}

	public override void Reset()
	{
		// Tutorial wipes are discarded: progress and texture return to the snapshot.
		_isTutorial = false;
		_donePixelsCount = _beforeTutorialPixelCount;
		_newTex.SetPixels32(_beforeTutorialPixels);
		_newTex.Apply();
	}

	public override void FixProgress()
	{
		// Snapshot before the tutorial so its wipes can be undone.
		_isTutorial = true;
		_beforeTutorialPixels = _newTex.GetPixels32();
		_beforeTutorialPixelCount = _donePixelsCount;
	}
}
