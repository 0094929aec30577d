// Stand-in for the TouchScript plug-in's gestures: Gesture (states and StateChanged), TapGesture, FlickGesture and MetaGesture, fed with the touches that go down on their object or its children.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Gestures
{
	public class GestureStateChangeEventArgs : EventArgs
	{
		public Gesture.GestureState State { get; private set; }
		public GestureStateChangeEventArgs(Gesture.GestureState state) { State = state; }
	}

	public class MetaGestureEventArgs : EventArgs
	{
		public TouchPoint Touch { get; private set; }
		public MetaGestureEventArgs(TouchPoint touch) { Touch = touch; }
	}

	/// <summary>A recognizer on an object: it gets the touches that go down on the object and reports its state changes.</summary>
	public abstract class Gesture : MonoBehaviour
	{
		public enum GestureState { Possible, Ended = 3, Cancelled, Failed, Recognized = Ended }

		GestureState state = GestureState.Possible;
		protected readonly List<TouchPoint> activeTouches = new List<TouchPoint>();

		public event EventHandler<GestureStateChangeEventArgs> StateChanged;

		protected void SetState(GestureState value)
		{
			if (value == state) return;
			state = value;
			if (StateChanged != null) StateChanged(this, new GestureStateChangeEventArgs(value));
		}

		internal virtual void TouchesBegan(IList<TouchPoint> touches) { activeTouches.AddRange(touches); }
		internal virtual void TouchesMoved(IList<TouchPoint> touches) { }
		internal virtual void TouchesEnded(IList<TouchPoint> touches) { foreach (TouchPoint t in touches) activeTouches.Remove(t); }
		internal virtual void TouchesCancelled(IList<TouchPoint> touches) { foreach (TouchPoint t in touches) activeTouches.Remove(t); }
	}

	/// <summary>Recognized when every touch that went down on the object is lifted over it; lifted elsewhere or cancelled, it fails.</summary>
	public class TapGesture : Gesture
	{
		internal override void TouchesEnded(IList<TouchPoint> touches)
		{
			base.TouchesEnded(touches);
			if (activeTouches.Count > 0) return;
			Transform over = TouchManager.HitTarget(touches[touches.Count - 1].Position);
			bool onObject = over != null && (over == transform || over.IsChildOf(transform));
			SetState(onObject ? GestureState.Recognized : GestureState.Failed);
			SetState(GestureState.Possible);
		}

		internal override void TouchesCancelled(IList<TouchPoint> touches)
		{
			base.TouchesCancelled(touches);
			if (activeTouches.Count > 0) return;
			SetState(GestureState.Cancelled);
			SetState(GestureState.Possible);
		}
	}

	/// <summary>The quick-swipe recognizer; the project only holds a reference to it.</summary>
	public class FlickGesture : Gesture
	{
	}

	/// <summary>Reports each touch on the object as it begins, moves, ends or is cancelled.</summary>
	public class MetaGesture : Gesture
	{
		public event EventHandler<MetaGestureEventArgs> TouchBegan, TouchMoved, TouchEnded, TouchCancelled;

		internal override void TouchesBegan(IList<TouchPoint> touches)
		{
			base.TouchesBegan(touches);
			foreach (TouchPoint t in touches) if (TouchBegan != null) TouchBegan(this, new MetaGestureEventArgs(t));
		}

		internal override void TouchesMoved(IList<TouchPoint> touches)
		{
			foreach (TouchPoint t in touches) if (TouchMoved != null) TouchMoved(this, new MetaGestureEventArgs(t));
		}

		internal override void TouchesEnded(IList<TouchPoint> touches)
		{
			base.TouchesEnded(touches);
			foreach (TouchPoint t in touches) if (TouchEnded != null) TouchEnded(this, new MetaGestureEventArgs(t));
		}

		internal override void TouchesCancelled(IList<TouchPoint> touches)
		{
			base.TouchesCancelled(touches);
			foreach (TouchPoint t in touches) if (TouchCancelled != null) TouchCancelled(this, new MetaGestureEventArgs(t));
		}
	}
}
