// Stand-in for the Mobile Native Popups plug-in's rate dialog (MobileNativeRateUs, MNDialogResult): Start shows the dialog; the user's answer (Answer) calls OnComplete, and "rate" opens the store page.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MNDialogResult
{
	RATED,
	REMIND,
	DECLINED
}

public class MobileNativeRateUs
{
	static readonly List<MobileNativeRateUs> started = new List<MobileNativeRateUs>();

	/// <summary>A new run of the app (EngineLoop.Reset): no dialog shown yet.</summary>
	internal static void ResetRun() { started.Clear(); }

	public string title, message;
	public string url;
	public event Action<MNDialogResult> OnComplete = delegate { };

	/// <summary>The rate dialogs shown in this run of the app; the last one is on screen until it is answered.</summary>
	public static List<MobileNativeRateUs> Started { get { return started; } }
	public bool Answered { get; private set; }

	public MobileNativeRateUs(string title, string message, string yes, string later, string no)
	{
		this.title = title;
		this.message = message;
	}

	public void SetAndroidAppUrl(string url) { this.url = url; }
	public void SetAppleId(string appleId) { }

	public void Start()
	{
		started.Add(this);
		Debug.Log("Rate dialog: " + title + " / " + message);
	}

	/// <summary>The user taps one of the dialog's buttons: "rate" opens the store page, then the result goes to OnComplete.</summary>
	public void Answer(MNDialogResult result)
	{
		if (Answered || !started.Contains(this)) return;
		Answered = true;
		if (result == MNDialogResult.RATED) Application.OpenURL(url);
		OnComplete(result);
	}
}
