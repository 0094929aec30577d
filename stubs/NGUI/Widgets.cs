// Stand-in for NGUI's widgets and panels: UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel, UIPanel (values are held, nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of widgets and panels: something with an alpha.</summary>
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

/// <summary>A drawable NGUI element: colour, alpha and depth, drawn by the panel above it. The pivot is the centre.</summary>
public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mDepth;
	UIPanel mPanel;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }

	/// <summary>The panel that draws this widget: the nearest one above it; as in NGUI, one is created on the root when there is none.</summary>
	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponentInParent<UIPanel>() ?? transform.root.gameObject.AddComponent<UIPanel>();
			return mPanel;
		}
	}

	/// <summary>The widget's centre in world space.</summary>
	public Vector3 worldCenter { get { return transform.position; } }

	/// <summary>As NGUI: rounds the local position to whole pixels and resets the scale to ±1.</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
		Vector3 ls = transform.localScale;
		transform.localScale = new Vector3(Mathf.Sign(ls.x), Mathf.Sign(ls.y), 1f);
	}
}

/// <summary>Base of the sprite widgets: the fill amount of filled sprites.</summary>
public abstract class UIBasicSprite : UIWidget
{
	[SerializeField] protected float mFillAmount = 1f;
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

/// <summary>A sprite of an atlas, named by spriteName.</summary>
public class UISprite : UIBasicSprite
{
	[SerializeField] string mSpriteName;
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

/// <summary>A widget that draws a whole texture.</summary>
public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

/// <summary>A text widget.</summary>
public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
}

/// <summary>
/// A panel draws the widgets below it. Enabled panels are kept in the static list, ordered by depth.
/// clipOffset moves against the panel when a scroll view moves it, so the clipped area stays in place.
/// </summary>
public class UIPanel : UIRect
{
	static readonly List<UIPanel> mList = new List<UIPanel>();

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] int mSortingOrder;
	[SerializeField] Vector2 mClipOffset;

	/// <summary>The enabled panels, ordered by depth.</summary>
	public static List<UIPanel> list
	{
		get
		{
			mList.RemoveAll(p => p == null);
			return mList;
		}
	}

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { if (mDepth == value) return; mDepth = value; mList.Sort(CompareFunc); } }
	public int sortingOrder { get { return mSortingOrder; } set { mSortingOrder = value; } }
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

	/// <summary>The centre of the clipped area in world space.</summary>
	public Vector3 worldCenter { get { return transform.TransformPoint(new Vector3(mClipOffset.x, mClipOffset.y, 0f)); } }

	static int CompareFunc(UIPanel a, UIPanel b)
	{
		if (a == b) return 0;
		if (a.mDepth != b.mDepth) return a.mDepth < b.mDepth ? -1 : 1;
		return a.GetInstanceID() < b.GetInstanceID() ? -1 : 1;
	}

	void OnEnable()
	{
		if (mList.Contains(this)) return;
		mList.Add(this);
		mList.Sort(CompareFunc);
	}

	void OnDisable() { mList.Remove(this); }
}
