using UnityEngine;

/// <summary>
/// Step finished by one tap on the item: press and release on it.
/// </summary>
public class TapStateController : BaseStateController
{
	protected bool _isPressed;

	void OnMouseDown()
	{
		if (!enabled || IsFinished) return;

		ScenarioController.StopTutorial();

		_isPressed = true;
	}

	void OnMouseExit()
	{
		// Leaving the item with the finger held cancels the tap.
		_isPressed = false;
	}

	void OnMouseUp()
	{
		if (!enabled || IsFinished) return;

		ScenarioController.StopTutorial();

		if (_isPressed)
		{
			_isPressed = false;
			OnTap();
		}
	}

	protected virtual void OnTap()
	{
		SoundManager.Instance.PlaySound("chessTap");
		IsFinished = true;
	}

	public override void PrepareToFinish()
	{
		_isPressed = false;
	}

	public override void PrepareToStateStart()
	{
	}

	public override void PrepareToAwake()
	{
	}
}
