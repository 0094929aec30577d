/*
 * Plays a tutorial hand that shows an avatar being dragged onto its drag target. Once the base
 * class's delay runs out, Start puts the hand at the cloud position and plays the hold animation.
 * When hold finishes, OnAnimationFinished builds a half-transparent sprite copy of the controller
 * and switches to Moving. UpdateStep then slides the hand and the copy toward DragGhost each frame
 * and plays release on arrival. The end of release, or Stop at any time, hides the hand,
 * unsubscribes, destroys the copy and finishes.
 */
using System;
using UnityEngine;

class AvatarDragStateHandScenario : HandScenario
{
    private HandStates _currentState;
    private GameObject _ghostGameObject;

    public AvatarDragStateController _stateController;

    public AvatarDragStateHandScenario(BaseStateController stateController)
    {
        _stateController = (AvatarDragStateController) stateController;
    }

    public override void Start()
    {
        // The cloud position is derived from wherever the hand currently is, because the hand's
        // own position is passed in.
        Hand.transform.position = UIController.GetCloudPosition(Hand.transform.position);

        Hand.StartAnimation("Hold");
        Hand.OnAnimationFinished += OnAnimationFinished;
    }

    private void OnAnimationFinished(String animationName)
    {
        switch (animationName)
        {
            // When hold ends, the drag phase begins. The copy takes the controller's sprite,
            // rotation and scale with alpha 0.5, so the real object stays visible under it.
            case HandPointerController.Hold:
                _currentState = HandStates.Moving;
                _ghostGameObject = new GameObject("Object ghost");
                _ghostGameObject.transform.position = UIController.GetCloudPosition(_ghostGameObject.transform.position);
                _ghostGameObject.transform.rotation = _stateController.transform.rotation;
                _ghostGameObject.transform.localScale = _stateController.transform.localScale;
                var renderer = _ghostGameObject.AddComponent<SpriteRenderer>();
                var spriteRenderer = _stateController.GetComponent<SpriteRenderer>();
                renderer.sprite = spriteRenderer.sprite;
                renderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0.5f);
                renderer.sortingLayerName = "MiK_ActiveObjects";

                break;
            case HandPointerController.Release:
                // Release ending is the normal exit; this teardown matches Stop.
                Hand.Hide();
                Hand.OnAnimationFinished -= OnAnimationFinished;
                if (_ghostGameObject != null)
                {
                    UnityEngine.Object.Destroy(_ghostGameObject);
                }
                IsFinished = true;
                break;
        }
    }

    public override void UpdateStep()
    {
        base.UpdateStep();
        switch (_currentState)
        {
            case HandStates.Moving:
                // The hand moves at 5 units per second, and the copy is snapped to it in the next
                // step.
                Hand.transform.position = Vector3.MoveTowards(Hand.transform.position,
                    _stateController.DragGhost.transform.position, Time.deltaTime * 5f);
                
                _ghostGameObject.transform.position = Hand.transform.position;

                // Only x and y are compared, against the hand's own z. MoveTowards returns the
                // target exactly once it is within one step, so this holds on the frame the hand
                // lands.
                if (Hand.transform.position == new Vector3(_stateController.DragGhost.transform.position.x,
                    _stateController.DragGhost.transform.position.y, Hand.transform.position.z))
                {
                    // Releasing has no case in this switch, so the hand stays still until the
                    // release animation ends.
                    _currentState = HandStates.Releasing;
                    Hand.StartAnimation(HandPointerController.Release);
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
            UnityEngine.Object.Destroy(_ghostGameObject);
        }
        IsFinished = true;
    }
}
