/*
 * Extends UIButton to raise UnityEvents set in the inspector on click, press and release, each one
 * before the base button handling runs.
 */
using UnityEngine.Events;

public class UIEventButton : UIButton
{
	public UnityEvent OnClickEvent;
	public UnityEvent OnPressEvent;
	public UnityEvent OnUnPressEvent;

	protected override void OnClick ()
	{
		OnClickEvent.Invoke();
		base.OnClick ();
	}

	protected override void OnPress (bool press)
	{
		if (press) 
		{
			OnPressEvent.Invoke();
		}
		else
		{
			OnUnPressEvent.Invoke();
		}
		base.OnPress (press);
	}
}
