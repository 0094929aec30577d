// Stand-in for NGUI's event delivery: UICamera (a static touch driver for tests and the host), UIEventListener, EventDelegate.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// NGUI sends OnPress(bool) and OnClick to the object under the touch, by SendMessage. Nothing is rendered here, so the
/// touch is driven by naming the object: Click(go), or Press(go) and Release(). An object is hit when it is active in the
/// hierarchy and, if it has colliders, one of them is enabled (a disabled collider blocks NGUI's touches).
/// </summary>
public class UICamera : MonoBehaviour
{
	static GameObject mPressed;

	internal static void ResetTouch() { mPressed = null; }

	/// <summary>A touch goes down on go and lifts again: OnPress(true), OnPress(false), OnClick. False when go cannot be hit.</summary>
	public static bool Click(GameObject go)
	{
		if (!Press(go)) return false;
		Release();
		return true;
	}

	/// <summary>A touch goes down on go: OnPress(true). False when go cannot be hit.</summary>
	public static bool Press(GameObject go)
	{
		if (mPressed != null) Release();
		if (!IsHit(go)) return false;
		mPressed = go;
		Notify(go, "OnPress", true);
		return true;
	}

	/// <summary>The touch lifts: OnPress(false) to the pressed object, then OnClick if it can still be hit.</summary>
	public static void Release()
	{
		GameObject go = mPressed;
		mPressed = null;
		if (go == null) return;
		Notify(go, "OnPress", false);
		if (IsHit(go)) Notify(go, "OnClick", null);
	}

	/// <summary>Sends an NGUI event to the object's components.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	static bool IsHit(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider[] cols = go.GetComponents<Collider>();
		Collider2D[] cols2 = go.GetComponents<Collider2D>();
		if (cols.Length == 0 && cols2.Length == 0) return true;
		foreach (Collider c in cols) if (c.enabled) return true;
		foreach (Collider2D c in cols2) if (c.enabled) return true;
		return false;
	}
}

/// <summary>Turns the NGUI messages an object receives into delegates: UIEventListener.Get(go).onClick += ...</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	/// <summary>The object's listener, added when missing.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

/// <summary>
/// A call NGUI components make (button clicks, list changes, tween ends): either a C# callback, or a method of a
/// target component named in the scene, with its arguments taken from parameters.
/// </summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	/// <summary>An argument of a scene-wired call: the object itself, or one of its fields or properties.</summary>
	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;

		public Parameter() { }

		public object value
		{
			get
			{
				if (string.IsNullOrEmpty(this.field) || obj == null) return obj;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo f = obj.GetType().GetField(this.field, flags);
				if (f != null) return f.GetValue(obj);
				PropertyInfo p = obj.GetType().GetProperty(this.field, flags);
				return p != null ? p.GetValue(obj) : null;
			}
		}
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Parameter[] mParameters;
	public bool oneShot;
	Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	/// <summary>Makes the call; false when there is nothing to call.</summary>
	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		int count = mParameters == null ? 0 : mParameters.Length;
		MethodInfo m = null;
		for (Type t = mTarget.GetType(); t != null && m == null; t = t.BaseType)
			foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (mi.Name == mMethodName && mi.GetParameters().Length == count) { m = mi; break; }
		if (m == null)
		{
			Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
			return false;
		}
		object[] args = null;
		if (count > 0)
		{
			args = new object[count];
			for (int i = 0; i < count; i++) args[i] = mParameters[i].value;
		}
		try { m.Invoke(mTarget, args); }
		catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		return true;
	}

	bool Holds(Callback call) { return mCallback != null && mCallback.Equals(call); }

	/// <summary>Runs every delegate of the list; one-shot delegates are removed after their call.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { i++; continue; }
			del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del.oneShot) { list.RemoveAt(i); continue; }
			i++;
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	/// <summary>Adds the callback unless the list already holds it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list)
			if (d != null && d.Holds(callback)) return d;
		var del = new EventDelegate(callback) { oneShot = oneShot };
		list.Add(del);
		return del;
	}
}
