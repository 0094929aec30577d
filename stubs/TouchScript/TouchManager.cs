// Stand-in for the TouchScript plug-in's touch manager: touches made from the mouse and Input.touches each frame, raised as TouchesBegan/Moved/Ended/Cancelled and handed to the gestures on the touched object and its parents.
using System;
using System.Collections.Generic;
using System.Linq;
using TouchScript.Gestures;
using UnityEngine;

namespace TouchScript
{
	/// <summary>One finger (or the mouse) on the screen, in screen pixels; Target is the object it went down on.</summary>
	public class TouchPoint
	{
		public Vector2 Position { get; internal set; }
		public Vector2 PreviousPosition { get; internal set; }
		public Transform Target { get; internal set; }
	}

	public class TouchEventArgs : EventArgs
	{
		public IList<TouchPoint> Touches { get; private set; }
		public TouchEventArgs(IList<TouchPoint> touches) { Touches = touches; }
	}

	/// <summary>The singleton that turns the input of each frame into touches (the mouse's left button is one touch, each Input touch another).</summary>
	public class TouchManager : MonoBehaviour
	{
		const int MouseId = -1;
		static TouchManager instance;
		readonly List<TouchPoint> touches = new List<TouchPoint>();
		readonly Dictionary<int, TouchPoint> bySource = new Dictionary<int, TouchPoint>();

		public event EventHandler<TouchEventArgs> TouchesBegan, TouchesMoved, TouchesEnded, TouchesCancelled;

		public static TouchManager Instance
		{
			get
			{
				// A manager left outside the running scene (made while the engine was being reset) is replaced.
				if (instance == null || !ReferenceEquals(FindObjectOfType<TouchManager>(), instance))
				{
					instance = FindObjectOfType<TouchManager>();
					if (instance == null)
					{
						var go = new GameObject("TouchScript");
						DontDestroyOnLoad(go);
						instance = go.AddComponent<TouchManager>();
					}
				}
				return instance;
			}
		}

		public int NumberOfTouches { get { return touches.Count; } }

		internal static void ResetManager() { instance = null; }

		void Awake()
		{
			if (instance != null && instance != this && ReferenceEquals(FindObjectOfType<TouchManager>(), instance)) { Destroy(this); return; }
			instance = this;
		}

		void Update()
		{
			var began = new List<TouchPoint>();
			var moved = new List<TouchPoint>();
			var ended = new List<TouchPoint>();
			var cancelled = new List<TouchPoint>();
			Vector2 mouse = Input.mousePosition;
			if (Input.GetMouseButtonDown(0) && !bySource.ContainsKey(MouseId)) began.Add(Begin(MouseId, mouse));
			else if (Input.GetMouseButton(0) && bySource.ContainsKey(MouseId)) Move(MouseId, mouse, moved);
			if (Input.GetMouseButtonUp(0) && bySource.ContainsKey(MouseId)) ended.Add(Remove(MouseId));
			foreach (Touch t in Input.touches)
			{
				bool active = bySource.ContainsKey(t.fingerId);
				if (t.phase == TouchPhase.Began && !active) began.Add(Begin(t.fingerId, t.position));
				else if ((t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary) && active) Move(t.fingerId, t.position, moved);
				else if (t.phase == TouchPhase.Ended && active) ended.Add(Remove(t.fingerId));
				else if (t.phase == TouchPhase.Canceled && active) cancelled.Add(Remove(t.fingerId));
			}
			Raise(TouchesBegan, began, (g, l) => g.TouchesBegan(l));
			Raise(TouchesMoved, moved, (g, l) => g.TouchesMoved(l));
			Raise(TouchesEnded, ended, (g, l) => g.TouchesEnded(l));
			Raise(TouchesCancelled, cancelled, (g, l) => g.TouchesCancelled(l));
		}

		TouchPoint Begin(int source, Vector2 position)
		{
			var touch = new TouchPoint { Position = position, PreviousPosition = position, Target = HitTarget(position) };
			bySource[source] = touch;
			touches.Add(touch);
			return touch;
		}

		void Move(int source, Vector2 position, List<TouchPoint> moved)
		{
			TouchPoint touch = bySource[source];
			if (touch.Position == position) return;
			touch.PreviousPosition = touch.Position;
			touch.Position = position;
			moved.Add(touch);
		}

		TouchPoint Remove(int source)
		{
			TouchPoint touch = bySource[source];
			bySource.Remove(source);
			touches.Remove(touch);
			return touch;
		}

		void Raise(EventHandler<TouchEventArgs> handler, List<TouchPoint> list, Action<Gesture, IList<TouchPoint>> toGesture)
		{
			if (list.Count == 0) return;
			if (handler != null) handler(this, new TouchEventArgs(list));
			foreach (var group in list.Where(t => t.Target != null).GroupBy(t => t.Target))
				for (Transform t = group.Key; t != null; t = t.parent)
					foreach (Gesture g in t.GetComponents<Gesture>())
						if (g != null && g.isActiveAndEnabled) toGesture(g, group.ToList());
		}

		/// <summary>The object under a screen point: 2D colliders first (nearest z), then 3D ones, seen through the main camera.</summary>
		internal static Transform HitTarget(Vector2 screen)
		{
			Camera cam = Camera.main;
			if (cam == null) return null;
			Vector3 w = cam.ScreenToWorldPoint(screen);
			Collider2D c2 = FindObjectsOfType<Collider2D>().Where(c => c.enabled && c.OverlapPoint(w)).OrderBy(c => c.transform.position.z).FirstOrDefault();
			if (c2 != null) return c2.transform;
			RaycastHit hit;
			return Physics.Raycast(cam.ScreenPointToRay(screen), out hit) ? hit.collider.transform : null;
		}
	}
}
