/*
 * Plays a tutorial hand for an object that may be closed, waiting for tiling, or draggable. Start
 * chooses the animation: a click when the object is closed; while waiting for tiling, tiling at
 * the hand's tilt anchor for index 0 or a click for any other index; otherwise hold if drag is
 * enabled. If none of these applies, no animation starts. When hold ends, a half-transparent
 * sprite copy is made and Moving begins. UpdateStep carries the hand and the copy toward
 * dragEndPosition and plays release on arrival. The end of release, click or tiling, or a call to
 * Stop, hides the hand, destroys any copy and finishes.
 */
using System;
using UnityEngine;

public class DragAndAnimationStateHandScenario : HandScenario
{
    private HandStates _currentState;
    private GameObject _ghostGameObject;
    /// <summary>
    /// This index comes from the factory, where it defaults to 1; only 0 selects the tiling demo.
    /// </summary>
    private int index;

    public DragAndAnimationStateController _stateController;

    public DragAndAnimationStateHandScenario(BaseStateController stateController, int index)
    {
        _stateController = (DragAndAnimationStateController) stateController;
        this.index = index;
    }

    public override void Start()
    {
        // The controller's position is the default, and only the tiling branch moves the hand to
        // the tilt anchor.
        Hand.transform.position = _stateController.transform.position;
        if (!_stateController.isClosed)
        {
            if (_stateController._isWaitingForTiling)
            {
                if (index == 0)
                {
                    Hand.transform.position = Hand.tiltAnchor.position;
                    Hand.StartAnimation(HandPointerController.Tiling);
                }
                else
                {
                    Hand.StartAnimation(HandPointerController.Click);
                }
            }
            else if( _stateController._isDragEnabled)
                Hand.StartAnimation(HandPointerController.Hold);
        }
        else
            Hand.StartAnimation(HandPointerController.Click);
        
        Hand.OnAnimationFinished += OnAnimationFinished;
    }

    private void OnAnimationFinished(String animationName)
    {
        switch (animationName)
        {
            case HandPointerController.Hold:
                _currentState = HandStates.Moving;
                _ghostGameObject = new GameObject("Object ghost");
                // The copy starts on the controller itself, so it appears over the real object
                // before following the hand.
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
            // These three animations are each a final step, so they share the same teardown.
            case HandPointerController.Click:
            case HandPointerController.Tiling:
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
                // The speed is 1.5 units per second, slower than the other drag scenarios.
                Hand.transform.position = Vector3.MoveTowards(Hand.transform.position,
                    _stateController.dragEndPosition, Time.deltaTime * 1.5f);
                
                _ghostGameObject.transform.position = Hand.transform.position;

                // The comparison uses the hand's own z, so only x and y of dragEndPosition decide
                // arrival.
                if (Hand.transform.position == new Vector3(_stateController.dragEndPosition.x,
                    _stateController.dragEndPosition.y, Hand.transform.position.z))
                {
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
