/*
 * Plays a tutorial hand that shows how to drag a DragStateController into its aggregator. Start
 * places the hand on the object and plays Hold. When Hold ends, a half-transparent copy of the
 * object's sprite is created, and UpdateStep carries the hand and the copy toward the aggregator
 * point. On arrival Release plays; when it ends, the hand is hidden, unsubscribed from its
 * animation events, the copy is destroyed and the scenario is marked finished, the same cleanup
 * Stop performs.
 */
using UnityEngine;

class DragStateHandScenario : HandScenario
{
    private HandStates _currentState;
    private GameObject _ghostGameObject;
    public DragStateController _stateController;

    public DragStateHandScenario(BaseStateController stateController)
    {
        // Throws InvalidCastException if given a controller of another type.
        _stateController = (DragStateController)stateController;
    }
    public override void Start()
    {
        Hand.transform.position = _stateController.transform.position;
        Hand.StartAnimation("Hold");
        Hand.OnAnimationFinished += OnAnimationFinished;
    }

    private void OnAnimationFinished(string animationName)
    {
        switch (animationName)
        {
            case "Hold":
                _currentState = HandStates.Moving;
                _ghostGameObject = new GameObject("Object ghost");

                _ghostGameObject.transform.position = _stateController.transform.position;
                _ghostGameObject.transform.rotation = _stateController.transform.rotation;

                _ghostGameObject.transform.localScale = _stateController.transform.localScale;
                var renderer = _ghostGameObject.AddComponent<SpriteRenderer>();

                var sr = _stateController.GetComponent<SpriteRenderer>();
                renderer.sprite = sr.sprite;

                // Uses the same sprite the real object shows while it is dragged.
                if (_stateController.SwitchSpriteOnDrag)
                {
                    renderer.sprite = _stateController.SelectedSprite;
                }

                renderer.color = new Color(sr.color.r,sr.color.g,sr.color.b, 0.5f);
                renderer.sortingLayerName = "MiK_ActiveObjects";

                break;
            case "Release":
                Hand.Hide();
                Hand.OnAnimationFinished -= OnAnimationFinished;

                if (_ghostGameObject != null)
                {
                    Object.Destroy(_ghostGameObject);
                }

                IsFinished = true;
                break;
        }
        return;
    }

    public override void UpdateStep()
    {
        base.UpdateStep();

        switch (_currentState)
        {
            case HandStates.Moving:
                // The hand moves 1.5 units per second, so a 3 unit path takes 2 seconds; arrival
                // compares only x and y by reusing the hand's own z.
                Hand.transform.position = Vector3.MoveTowards(Hand.transform.position, _stateController.DragGhost.AgregatorPosition, Time.deltaTime * 1.5f);
                _ghostGameObject.transform.position = Hand.transform.position;

                if (Hand.transform.position == new Vector3(_stateController.DragGhost.AgregatorPosition.x, _stateController.DragGhost.AgregatorPosition.y, Hand.transform.position.z))
                {
                    _currentState = HandStates.Releasing;
                    Hand.StartAnimation("Release");
                }
                break;
        }
        return;
    }

    public override void Stop()
    {
        Hand.Hide();
        // Unsubscribing keeps later Hand animations from reaching this scenario after it stops.
        Hand.OnAnimationFinished -= OnAnimationFinished;

        if (_ghostGameObject != null)
        {
            Object.Destroy(_ghostGameObject);
        }
        IsFinished = true;
    }
}
