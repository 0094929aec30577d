using UnityEngine;

/// <summary>
/// Hint for spoon feeding: holds the spoon, carries a half-transparent copy of it to the pot and then
/// to the creature, and releases there.
/// </summary>
class SpoonBodyStateHandScenario : HandScenario
{
	private HandStates _currentState;
	private GameObject _ghostGameObject;
	private Vector3 _targetPosition;

	public CreatureSpoonController _stateController;

	public SpoonBodyStateHandScenario(BaseStateController stateController)
	{
		_stateController = (CreatureSpoonController)stateController;
	}

	public override void Start()
	{
		Hand.transform.position = _stateController.transform.position;
		Hand.StartAnimation(HandPointerController.Hold);
		Hand.OnAnimationFinished += OnAnimationFinished;
	}

	private void OnAnimationFinished(string animationName)
	{
		switch (animationName)
		{
			case HandPointerController.Hold:
				_currentState = HandStates.Moving;
				_targetPosition = _stateController.potController.transform.position;
				_ghostGameObject = new GameObject("Object ghost");
				_ghostGameObject.transform.position = _stateController.transform.position;
				_ghostGameObject.transform.rotation = _stateController.transform.rotation;
				_ghostGameObject.transform.localScale = _stateController.transform.localScale;
				var renderer = _ghostGameObject.AddComponent<SpriteRenderer>();
				var spriteRenderer = _stateController.GetComponent<SpriteRenderer>();
				renderer.sprite = spriteRenderer.sprite;
				renderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0.5f);
				renderer.sortingLayerName = "MiK_ActiveObjects";
				break;
			case HandPointerController.Release:
				Stop();
				break;
		}
	}

	public override void UpdateStep()
	{
		base.UpdateStep();
		switch (_currentState)
		{
			case HandStates.Moving:
				// Only x and y are compared; the hand keeps its own z.
				_targetPosition.z = Hand.transform.position.z;
				Hand.transform.position = Vector3.MoveTowards(Hand.transform.position, _targetPosition, Time.deltaTime * 3f);
				_ghostGameObject.transform.position = Hand.transform.position;

				if (Hand.transform.position == _targetPosition)
				{
					Vector3 creaturePosition = _stateController.creatureController.transform.position;
					creaturePosition.z = _targetPosition.z;
					// The pot is the first stop, the creature the last.
					if (_targetPosition.Equals(creaturePosition))
					{
						_currentState = HandStates.Releasing;
						Hand.StartAnimation(HandPointerController.Release);
					}
					else
					{
						_targetPosition = creaturePosition;
					}
				}
				break;
		}
	}

	public override void Stop()
	{
		Hand.Hide();
		Hand.OnAnimationFinished -= OnAnimationFinished;
		if (_ghostGameObject != null)
		{
			Object.Destroy(_ghostGameObject);
		}
		IsFinished = true;
	}
}
