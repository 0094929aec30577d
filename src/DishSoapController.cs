/*
 * Reveals a hidden copy of the sprite where a washer is dragged, counting revealed pixels until a
 * set share of the shape is uncovered. Start makes a readable copy of the sprite texture as the
 * reference shape, counts its opaque pixels and installs a cleared working texture as the sprite.
 * Each SetState call paints a thick, round-capped line between two pointer positions and marks the
 * washer finished when the count reaches the target. FixProgress and Reset bracket tutorial
 * strokes so their progress can be rolled back.
 */
using System;
using UnityEngine;

public class DishSoapController : BaseDustController
{
	[Range(0f, 1f)]
    public float CompletePixelRation = 0.9f;

	private SpriteRenderer _spriteRenderer;
	/// <summary>
	/// Working texture shown as the sprite; pixels are copied into it from _shapeTexture2D as they
	/// are revealed.
	/// </summary>
	private Texture2D _newTex;
	/// <summary>
	/// Snapshot restored by Reset; Start fills it before the clear, and FixProgress replaces it.
	/// </summary>
	private Texture2D _beforeTutorialTex;
    public Texture2D _shapeTexture2D;

	private int pixelWidth;
	private int pixelHeight;
	private int unitsToPixels;
	private Vector3 mousePosition;
    private Buffer _radiusBuffer;

    /// <summary>
    /// Axis of the previous segment: 1 when x changed most, 2 when y did, 0 before any segment.
    /// </summary>
    private int _prevState;
    /// <summary>
    /// Cross-axis half-width of the previous segment, used to size the cap at its end.
    /// </summary>
    private int prevRadius;
	/// <summary>
	/// Each shape pixel is counted once, because painting skips pixels that are already visible.
	/// </summary>
	private int _donePixelsCount;
	private int _beforeTutorialPixelCount;
	private int _targetPixelsCount;
    private int _radius;

	private bool _isTutorial;

	public void SetAlpha(float alpha)
	{
		// Sets the renderer's tint alpha; CleanableController.SetAlphas drives it as 1 - alpha for
		// this layer.
		Color c = _spriteRenderer.color;
		c.a = alpha;
		_spriteRenderer.color = c;
	}

    void Start ()
    {
        // The stroke half-width comes from the washer, so Washer must be assigned before Start
        // runs.
        _radius = Washer.radius;
        _radiusBuffer = new Buffer(5);
        Color rgba = Color.black;

		_spriteRenderer = GetComponent<SpriteRenderer> ();
		// Copies into a new RGBA32 texture so its pixels can be read and written; GetPixels32
		// needs the source texture to be readable.
		_shapeTexture2D = new Texture2D(_spriteRenderer.sprite.texture.width, _spriteRenderer.sprite.texture.height, TextureFormat.RGBA32, false);

		_shapeTexture2D.SetPixels32(_spriteRenderer.sprite.texture.GetPixels32());
        _shapeTexture2D.Apply();



		_newTex = new Texture2D(_shapeTexture2D.width, _shapeTexture2D.height, TextureFormat.RGBA32, false);
		for (int i = 0; i < _newTex.width; i++)
		{
			for (int j = 0; j < _newTex.height; j++)
			{
				_newTex.SetPixel(i, j, _shapeTexture2D.GetPixel(i, j));
			}
		}
		_newTex.Apply();

		// Every pixel with non-zero alpha belongs to the shape and counts toward the total.
		for (int i = 0; i < _newTex.width; i++)
		{
			for (int j = 0; j < _newTex.height; j++)
			{
				Color pixel = _shapeTexture2D.GetPixel(i, j);
				if (pixel.a > 0)
				{
					_targetPixelsCount++;
				}
			}
		}
		_newTex.Apply();

		Prepare();

		// Taken before the clear below, so the snapshot holds the full image until FixProgress
		// replaces it.
		_beforeTutorialTex = new Texture2D(_newTex.width, _newTex.height, TextureFormat.RGBA32, false);
		_beforeTutorialTex.SetPixels32(_newTex.GetPixels32());
		_beforeTutorialTex.Apply();

		// The new sprite references _newTex, so later SetPixel and Apply calls show on screen.
		_spriteRenderer.sprite = Sprite.Create(_newTex, _spriteRenderer.sprite.rect, new Vector2(0.5f, 0.5f));

		// Scaled after counting; the cast rounds the target down.
		_targetPixelsCount = (int)(_targetPixelsCount * CompletePixelRation);

		Prepare();
		// Starts empty: every pixel becomes transparent, so SetState recognises unrevealed pixels
		// by alpha 0.
		for (int i = 0; i < _newTex.width; i++)
		{
			for (int j = 0; j < _newTex.height; j++)
			{
				Color emptyColor = Color.clear;
				_newTex.SetPixel(i, j, emptyColor);
			}
		}
		_newTex.Apply();


	}

	public void Finish()
	{
		WashableObject.IsFinished = true;
	}

	public void SetLayer(string name)
	{
		_spriteRenderer.sortingLayerName = name;
	}

	public void Prepare ()
	{
		pixelWidth = (int)_spriteRenderer.sprite.rect.width;
		pixelHeight = (int)_spriteRenderer.sprite.rect.height;

		// Converts local units to pixels. Example: a 256-pixel sprite at localScale 2 whose bounds
		// are 5.12 units wide gives 256 / 5.12 × 2 = 100 pixels per local unit. Bounds are
		// measured at call time; CleanableController calls Prepare again once the dish is in its
		// washing pose.
		unitsToPixels = (int)((pixelWidth / _spriteRenderer.bounds.size.x) * transform.localScale.x);
	}

	public override void SetState (Vector3 prevPosition, Vector3 position)
	{
		// Moves both points onto this object's plane so that InverseTransformPoint yields
		// sprite-local x and y.
		position.z = transform.position.z;
		prevPosition.z = transform.position.z;

        position = transform.InverseTransformPoint(position);
        prevPosition = transform.InverseTransformPoint(prevPosition);
        
		// The local origin is the sprite centre, so half the width and half the height are added
		// to reach texture coordinates.
		int xPixel = Mathf.RoundToInt(position.x * unitsToPixels) + pixelWidth / 2;
		int prevXPixel = Mathf.RoundToInt(prevPosition.x * unitsToPixels) + pixelWidth / 2;

		int yPixel = Mathf.RoundToInt(position.y * unitsToPixels) + pixelHeight / 2;
        int prevYPixel = Mathf.RoundToInt(prevPosition.y * unitsToPixels) + pixelHeight / 2;

		float xDelta = xPixel - prevXPixel;
		float yDelta = yPixel - prevYPixel;

		float sideDelta = Mathf.Sqrt(xDelta * xDelta + yDelta * yDelta);

        // The cap at the previous point, using the last cross-axis half-width and the base radius,
        // closes gaps between segments.
        DrawCap(prevXPixel, prevYPixel, prevRadius, _radius);

		if (Mathf.Abs (xDelta) > Mathf.Abs (yDelta))
		{
			// Widens the vertical span so the stroke keeps thickness _radius across a slanted
			// line. Example: _radius 10, xDelta 40 and yDelta 30 give sideDelta 50 and radiusY 12
			// before the buffer.
			int radiusY = (int)(_radius * sideDelta / Mathf.Abs(xDelta));
            _radiusBuffer.Reset(1);
            _radiusBuffer.AddValue(radiusY);
            radiusY = (int)_radiusBuffer.GetAverage();

            // When the direction switches from y-major, an extra cap with the old and new
            // half-widths joins the two segments.
            if (_prevState == 2)
            {
                DrawCap(prevXPixel, prevYPixel, prevRadius, radiusY);
            }
            
            _prevState = 1;
            prevRadius = radiusY;

			float floatX = 0;
			// floatY is the slope; floatX accumulates it so the row steps each time half a pixel
			// or more has built up.
			float floatY = Mathf.Abs(yDelta/xDelta);
			
			int i = prevYPixel;
			int j = prevXPixel;
			// Walks columns from the previous x to the new one; the final column is left to the
			// cap drawn at the start of the next call.
			while(j != xPixel)
            {                
                for (int n = -radiusY; n <= radiusY; n ++)
                {
                    if(j < 0 || j >= pixelWidth || i + n < 0 || i + n > pixelHeight)
					{
						continue;
					}
					
					// Only pixels still hidden in _newTex and opaque in the shape are painted.
					if (_newTex.GetPixel(j, i + n).a <= 0)
					{
						if (_shapeTexture2D.GetPixel(j, i + n).a > 0)
						{
							Color tempColor__ = _shapeTexture2D.GetPixel (j, i + n);
							_newTex.SetPixel(j, i + n, tempColor__);
							_donePixelsCount++;
						}
					}
                }
                
				floatX += floatY;
				// Example, slope 0.75: column one reaches 0.75 and steps the row, leaving -0.25;
				// column two reaches 0.5 and steps again; column three reaches 0.25 and stays.
				// Each row step paints its span first, so steep runs leave no holes.
				while (floatX >= 0.5f)
                {
					for (int n = -(radiusY); n <= (radiusY); n++)
					{
						if(j < 0 || j >= pixelWidth || i + n < 0 || i + n > pixelHeight)
						{
							continue;
						}
						
						if (_newTex.GetPixel(j, i + n).a <= 0)
						{
							if (_shapeTexture2D.GetPixel(j, i + n).a > 0)
							{
								Color tempColor__ = _shapeTexture2D.GetPixel (j, i + n);
								_newTex.SetPixel(j, i + n, tempColor__);
								_donePixelsCount++;
							}
						}
					}
					
					i += Sign (yPixel - prevYPixel);
					floatX--;
				}
                
                j += Sign(xPixel - prevXPixel);
			}
		}
		else
		{
			int deltaY = yPixel - prevYPixel;
			// Here |xDelta| <= |yDelta|, so a zero yDelta means no movement; only the cap is
			// drawn, and the completion check and final Apply are skipped.
			if (deltaY == 0)
			{
				return;
			}

            // Mirrors the x-major case with rows and columns swapped.
            int radiusX = (int)(_radius * sideDelta / Mathf.Abs(yDelta));
            _radiusBuffer.Reset(2);
            _radiusBuffer.AddValue(radiusX);
            radiusX = (int)_radiusBuffer.GetAverage();

            if (_prevState == 1)
            {
                DrawCap(prevXPixel, prevYPixel, radiusX, prevRadius);
            }
            
            prevRadius = radiusX;
            _prevState = 2;

            float floatX = 0;
			float floatY = Mathf.Abs(xDelta/yDelta);
			
			int i = prevYPixel;
			int j = prevXPixel;

			while(i != yPixel)
            {
                
				for (int n = -radiusX; n <= radiusX; n ++)
                {
                    if(j + n < 0 || j + n >= pixelWidth || i < 0 || i > pixelHeight)
					{
						continue;
					}

					if (_newTex.GetPixel(j + n, i).a <= 0)
					{
						if (_shapeTexture2D.GetPixel(j + n, i).a > 0)
						{
							Color tempColor__ = _shapeTexture2D.GetPixel (j + n, i);
							_newTex.SetPixel(j + n, i, tempColor__);
							_donePixelsCount++;
						}
					}
                }
                

				floatX += floatY;
				while (floatX >= 0.5f)
                {
					for (int n = -(radiusX); n <= (radiusX); n++)
					{
						if(j + n < 0 || j + n >= pixelWidth || i < 0 || i > pixelHeight)
						{
							continue;
						}
						
						if (_newTex.GetPixel(j + n, i).a <= 0)
						{
							if (_shapeTexture2D.GetPixel(j + n, i).a > 0)
							{
								Color tempColor__ = _shapeTexture2D.GetPixel (j + n, i);
								_newTex.SetPixel(j + n, i, tempColor__);
								_donePixelsCount++;
							}
						}
					}
					
					j += Sign (xPixel - prevXPixel);
					floatX--;
				}
                
                i += Sign(yPixel - prevYPixel);
			}
		}
		// Completion is suppressed in tutorial mode and fires once per washer, revealing the whole
		// shape at once.
		if (_donePixelsCount >= _targetPixelsCount && !_isTutorial && !Washer.IsFinished)
		{
			FxManager.GetInstance ().Emit ("stars", Washer.transform.position, 25);
			Washer.IsFinished = true;

			_newTex.SetPixels32(_shapeTexture2D.GetPixels32());
			_newTex.Apply();
		}

		// One upload per call sends all painted pixels to the GPU.
		_newTex.Apply();
	}

	public override void Reset()
	{
		// Leaves tutorial mode and restores the snapshot and its count into a fresh texture and
		// sprite.
		_isTutorial = false;
		_donePixelsCount = _beforeTutorialPixelCount;
		_newTex = new Texture2D(_beforeTutorialTex.width, _beforeTutorialTex.height, TextureFormat.RGBA32, false);
		_newTex.SetPixels32(_beforeTutorialTex.GetPixels32());
		_newTex.Apply();

		_spriteRenderer.sprite = Sprite.Create(_newTex, _spriteRenderer.sprite.rect, new Vector2(0.5f, 0.5f));
	}

	public override void FixProgress()
	{
		// Enters tutorial mode and snapshots the current texture and count, so Reset can discard
		// the strokes made after this call.
		_isTutorial = true;
		_beforeTutorialTex = new Texture2D(_newTex.width, _newTex.height, TextureFormat.RGBA32, false);
		_beforeTutorialTex.SetPixels32(_newTex.GetPixels32());
		_beforeTutorialTex.Apply();

		_beforeTutorialPixelCount = _donePixelsCount;
	}

    private void DrawCap(int xPixel, int yPixel, int a, int b)
    {
        // Fills an ellipse with x half-axis a and y half-axis b around the point, keeping pixels
        // where (dx/a)² + (dy/b)² <= 1. With a = 3 and b = 2, the offset (2, 1) gives 0.44 + 0.25
        // = 0.69 and is painted.
        for (int a1 = -a; a1 <= a; a1 ++)
		{
	        for (int b1 = -b; b1 <= b; b1 ++)
	        {
	            int x = xPixel + a1;
	            int y = yPixel + b1;
	            if (x < 0 || x >= pixelWidth || y < 0 || y >= pixelHeight)
	            {
	                continue;
	            }


                float eq = (((float)x - (float)xPixel) * ((float)x - (float)xPixel)) / ((float)a * (float)a) 
					+ (((float)y - (float)yPixel) * ((float)y - (float)yPixel)) / ((float)b * (float)b);
	            if (eq > 1)
	            {
	                continue;
	            }

				if (_newTex.GetPixel(x, y).a <= 0)
				{
					if (_shapeTexture2D.GetPixel (x, y).a > 0)
					{
						_newTex.SetPixel(x, y, _shapeTexture2D.GetPixel (x, y));
						_donePixelsCount++;
					}
				}
	        }
        }
    }

	private void CopyTexture(Texture2D source, Texture2D dest)
	{
		dest = new Texture2D(source.width, source.height, TextureFormat.RGBA32, false);
		dest.SetPixels32(source.GetPixels32());
		dest.Apply();
	}

	public int Sign(int value)
	{
		// Returns -1, 0 or 1 as the step direction along an axis.
		if (value < 0)
		{
			return -1;
		}
		else if (value == 0)
		{
			return 0;
		}
		else if (value > 0)
		{
			return 1;
		}
		return 0;
	}
}
