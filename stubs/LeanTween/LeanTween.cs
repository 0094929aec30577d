// Stand-in for the LeanTween tweening library: LeanTween (move, moveLocal, scale), LTDescr (ease, completion callback), LeanTweenType.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutSine, easeSpring }

/// <summary>One running tween: a transform value going from its value at the first frame to the target in the given time.</summary>
public class LTDescr
{
	internal enum Kind { Move, MoveLocal, Scale }

	internal Kind kind;
	internal Transform trans;
	internal Vector3 from, to;
	internal float time, passed;
	internal bool started;
	internal LeanTweenType tweenType = LeanTweenType.linear;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType easeType) { tweenType = easeType; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

	internal Vector3 Value
	{
		get
		{
			switch (kind)
			{
				case Kind.Move: return trans.position;
				case Kind.MoveLocal: return trans.localPosition;
				default: return trans.localScale;
			}
		}
		set
		{
			switch (kind)
			{
				case Kind.Move: trans.position = value; break;
				case Kind.MoveLocal: trans.localPosition = value; break;
				default: trans.localScale = value; break;
			}
		}
	}

	internal float Ease(float val)
	{
		switch (tweenType)
		{
			case LeanTweenType.easeOutSine: return Mathf.Sin(val * Mathf.PI * 0.5f);
			case LeanTweenType.easeSpring:
				return (Mathf.Sin(val * Mathf.PI * (0.2f + 2.5f * val * val * val)) * Mathf.Pow(1f - val, 2.2f) + val) * (1f + 1.2f * (1f - val));
			default: return val;
		}
	}
}

/// <summary>
/// Tweens run on a hidden object "~LeanTween" (kept across scene loads, made again after it was destroyed): each frame
/// they advance by Time.deltaTime and set their value; at the end they set the target and call their completion.
/// A tween whose object was destroyed is dropped.
/// </summary>
public class LeanTween : MonoBehaviour
{
	static GameObject tweenEmpty;
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	internal static void ResetTweens() { tweens.Clear(); tweenEmpty = null; }

	static void Init()
	{
		if (tweenEmpty != null) return;
		tweens.Clear();
		tweenEmpty = new GameObject("~LeanTween");
		tweenEmpty.hideFlags = HideFlags.HideAndDontSave;
		tweenEmpty.AddComponent<LeanTween>();
		DontDestroyOnLoad(tweenEmpty);
	}

	void Update()
	{
		float dt = Time.deltaTime;
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.trans == null) { tweens.Remove(d); continue; }
			if (!d.started)
			{
				d.started = true;
				d.from = d.Value;
			}
			d.passed += dt;
			float ratio = d.time > 0f ? Mathf.Clamp01(d.passed / d.time) : 1f;
			if (ratio >= 1f)
			{
				d.Value = d.to;
				tweens.Remove(d);
				if (d.onComplete != null) d.onComplete();
			}
			else d.Value = d.from + (d.to - d.from) * d.Ease(ratio);
		}
	}

	static LTDescr Add(GameObject go, LTDescr.Kind kind, Vector3 to, float time)
	{
		Init();
		var d = new LTDescr { kind = kind, trans = go.transform, to = to, time = time };
		tweens.Add(d);
		return d;
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, LTDescr.Kind.Move, to, time); }
	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, LTDescr.Kind.MoveLocal, to, time); }
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, LTDescr.Kind.Scale, to, time); }
}
