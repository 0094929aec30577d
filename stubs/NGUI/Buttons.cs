// Stand-in for NGUI's controls: UIButtonColor, UIButton, UIPopupList, and NGUI's Localization (language choice).
using System.Collections.Generic;
using UnityEngine;

/// <summary>Colours the target widget by the button state (normal, hover, pressed, disabled); pressing changes the state.</summary>
public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;

	protected Color mDefaultColor;
	protected bool mInitDone;
	protected State mState = State.Normal;

	public State state { get { return mState; } set { SetState(value, false); } }

	/// <summary>The colour of the normal state; setting it recolours the target at once if the button is normal.</summary>
	public Color defaultColor
	{
		get { if (!mInitDone) OnInit(); return mDefaultColor; }
		set
		{
			if (!mInitDone) OnInit();
			mDefaultColor = value;
			State st = mState;
			mState = State.Disabled;
			SetState(st, false);
		}
	}

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	UIWidget TargetWidget { get { return tweenTarget != null ? tweenTarget.GetComponent<UIWidget>() : null; } }

	/// <summary>Takes the target (this object by default) and its current colour as the normal colour.</summary>
	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = TargetWidget;
		mDefaultColor = w != null ? w.color : Color.white;
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!isEnabled) return;
		SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone) OnInit();
		if (mState == state) return;
		mState = state;
		UpdateColor(instant);
	}

	public void UpdateColor(bool instant)
	{
		UIWidget w = TargetWidget;
		if (w == null) return;
		switch (mState)
		{
			case State.Hover: w.color = hover; break;
			case State.Pressed: w.color = pressed; break;
			case State.Disabled: w.color = disabledColor; break;
			default: w.color = mDefaultColor; break;
		}
	}
}

/// <summary>
/// A clickable button: on OnClick it runs its onClick delegates while enabled, with UIButton.current set.
/// Enabled means the component is enabled and its collider (if it has one) is enabled, as NGUI turns the collider off.
/// </summary>
public class UIButton : UIButtonColor
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			if (col != null) return col.enabled;
			Collider2D c2d = GetComponent<Collider2D>();
			if (c2d != null) return c2d.enabled;
			return true;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			Collider2D c2d = GetComponent<Collider2D>();
			if (col != null) col.enabled = value;
			else if (c2d != null) c2d.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

/// <summary>A drop-down list: choosing an item sets value, which runs onChange with UIPopupList.current set.</summary>
public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (mSelectedItem != null) TriggerCallbacks();
		}
	}

	protected void TriggerCallbacks()
	{
		if (current == this) return;
		UIPopupList old = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = old; }
	}
}

/// <summary>
/// NGUI's localization: the languages are the columns of the CSV text asset Resources/Localization (first row
/// "KEY,English,..."); the chosen language is kept in PlayerPrefs "Language".
/// </summary>
public static class Localization
{
	/// <summary>The languages of the localization file; null when there is none.</summary>
	public static string[] knownLanguages
	{
		get
		{
			TextAsset asset = Resources.Load<TextAsset>("Localization");
			if (asset == null) return null;
			string header = asset.text.Split('\n')[0].Trim();
			string[] cols = header.Split(',');
			if (cols.Length < 2) return null;
			var langs = new string[cols.Length - 1];
			for (int i = 1; i < cols.Length; i++) langs[i - 1] = cols[i].Trim();
			return langs;
		}
	}

	public static string language
	{
		get { return PlayerPrefs.GetString("Language", "English"); }
		set { PlayerPrefs.SetString("Language", value); }
	}
}
