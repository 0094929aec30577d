using UnityEngine;

/// <summary>
/// Step where a tap on the item fades it out; the step finishes once it is fully hidden.
/// </summary>
public class FadeStateController : BaseStateController
{
	public float fadeSpeed = 1f;

	private bool _isPressed;
	private bool _isFading;

	void Update()
	{
		// At the default speed the fade from full alpha takes one second.
		if (_isFading && HideInnerRenderers(fadeSpeed * Time.deltaTime))
		{
			_isFading = false;
			IsFinished = true;
		}
	}

	void OnMouseDown()
	{
		if (!enabled || IsFinished || _isFading) return;

		ScenarioController.StopTutorial();

		_isPressed = true;
	}

	void OnMouseExit()
	{
		_isPressed = false;
	}

	void OnMouseUp()
	{
		if (!enabled || IsFinished || _isFading) return;

		ScenarioController.StopTutorial();

		if (_isPressed)
		{
			_isPressed = false;
			_isFading = true;
			SoundManager.Instance.PlaySound("chessTap");
		}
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
