// Stand-in for NGUI's layout: UIScrollView, UICenterOnChild, SpringPanel, UIGrid, and the NGUITools helpers the game calls.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A scrollable panel. It moves along its movement axis; centerOnChild is the UICenterOnChild below it.</summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical }

	public Movement movement = Movement.Horizontal;
	[HideInInspector] public UICenterOnChild centerOnChild;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
	public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
	public bool canMoveVertically { get { return movement != Movement.Horizontal; } }
}

/// <summary>
/// Centres the scroll view above it on one of this object's children: at Start on the child nearest the panel's centre,
/// or on the one given to CenterOn. onCenter is called at once with the centred object; the scroll view then springs
/// there and onFinished is called when it arrives.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;
	public SpringPanel.OnFinished onFinished;

	UIScrollView mScrollView;
	GameObject mCenteredObject;
	bool mStarted;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void OnEnable()
	{
		if (mScrollView == null) mScrollView = GetComponentInParent<UIScrollView>();
		if (mScrollView != null) mScrollView.centerOnChild = this;
		if (mStarted) Recenter();
	}

	void OnDisable() { if (mScrollView != null) mScrollView.centerOnChild = null; }

	void Start()
	{
		mStarted = true;
		Recenter();
	}

	/// <summary>Centres on the active child nearest the panel's centre.</summary>
	public void Recenter()
	{
		if (mScrollView == null)
		{
			mScrollView = GetComponentInParent<UIScrollView>();
			if (mScrollView == null)
			{
				Debug.LogWarning(GetType() + " requires " + typeof(UIScrollView) + " on a parent object in order to work", this);
				enabled = false;
				return;
			}
			mScrollView.centerOnChild = this;
		}
		if (mScrollView.panel == null || transform.childCount == 0) return;
		Vector3 center = mScrollView.panel.worldCenter;
		Transform closest = null;
		float min = float.MaxValue;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeInHierarchy) continue;
			float d = (t.position - center).sqrMagnitude;
			if (d < min) { min = d; closest = t; }
		}
		CenterOn(closest, center);
	}

	public void CenterOn(Transform target)
	{
		if (mScrollView != null && mScrollView.panel != null) CenterOn(target, mScrollView.panel.worldCenter);
	}

	void CenterOn(Transform target, Vector3 panelCenter)
	{
		if (target != null && mScrollView != null && mScrollView.panel != null)
		{
			Transform panelTrans = mScrollView.panel.transform;
			mCenteredObject = target.gameObject;
			Vector3 offset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint(panelCenter);
			if (!mScrollView.canMoveHorizontally) offset.x = 0f;
			if (!mScrollView.canMoveVertically) offset.y = 0f;
			offset.z = 0f;
			SpringPanel.Begin(panelTrans.gameObject, panelTrans.localPosition - offset, springStrength).onFinished = onFinished;
		}
		else mCenteredObject = null;
		if (onCenter != null) onCenter(mCenteredObject);
	}
}

/// <summary>Springs a panel to a local position (unscaled time), moving its clip offset against it; onFinished on arrival.</summary>
[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		float delta = Time.unscaledDeltaTime;
		Vector3 before = transform.localPosition;
		Vector3 after = SpringLerp(before, target, strength, delta);
		bool arrived = (after - target).sqrMagnitude < 0.01f;
		if (arrived)
		{
			after = target;
			enabled = false;
		}
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		Vector3 moved = after - before;
		panel.clipOffset = new Vector2(panel.clipOffset.x - moved.x, panel.clipOffset.y - moved.y);
		if (arrived && onFinished != null) onFinished();
	}

	/// <summary>NGUI's frame-rate independent spring: a lerp of 0.001*strength per elapsed millisecond.</summary>
	static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		float t = 0.001f * strength;
		for (int i = 0; i < ms; i++) from = Vector3.Lerp(from, to, t);
		return from;
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>Lays its children out in cells (top-left first), at Start and on Reposition.</summary>
public class UIGrid : MonoBehaviour
{
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = false;

	void Start() { Reposition(); }

	/// <summary>The children in layout order (the inactive ones left out when hideInactive).</summary>
	public List<Transform> GetChildList()
	{
		var list = new List<Transform>();
		foreach (Transform t in transform)
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		return list;
	}

	public void Reposition()
	{
		int x = 0, y = 0;
		foreach (Transform t in GetChildList())
		{
			float z = t.localPosition.z;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

/// <summary>NGUI's helper functions.</summary>
public static class NGUITools
{
	/// <summary>Instantiates the prefab under parent, with a reset local transform and the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>Draws the object above the others: its panels or widgets get 1000 more depth, then depths are renumbered.</summary>
	public static void BringForward(GameObject go)
	{
		int val = AdjustDepth(go, 1000);
		if (val == 1) Normalize(Object.FindObjectsOfType<UIPanel>(), p => p.depth, (p, d) => p.depth = d);
		else if (val == 2) Normalize(Object.FindObjectsOfType<UIWidget>(), w => w.depth, (w, d) => w.depth = d);
	}

	/// <summary>Adds to the depth of the object's panels (1) or, inside a panel, of its widgets (2); 0 when neither.</summary>
	public static int AdjustDepth(GameObject go, int adjustment)
	{
		if (go == null) return 0;
		if (go.GetComponent<UIPanel>() != null)
		{
			foreach (UIPanel p in go.GetComponentsInChildren<UIPanel>(true)) p.depth += adjustment;
			return 1;
		}
		if (go.GetComponentInParent<UIPanel>() == null) return 0;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) w.depth += adjustment;
		return 2;
	}

	/// <summary>Renumbers depths 0, 1, 2... in their order, equal depths staying equal.</summary>
	static void Normalize<T>(T[] items, System.Func<T, int> get, System.Action<T, int> set)
	{
		T[] sorted = items.OrderBy(get).ToArray();
		if (sorted.Length == 0) return;
		int start = 0;
		int current = get(sorted[0]);
		foreach (T item in sorted)
		{
			if (get(item) == current) set(item, start);
			else
			{
				current = get(item);
				set(item, ++start);
			}
		}
	}
}
