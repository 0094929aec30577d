/*
 * Demonstrates dragging an object to dragEndPosition and then settling its rotation. Start places
 * the hand at the controller plus tutorialHandDeltaX and tutorialHandDeltaY, resets the rotation
 * timer, shows the contour and plays hold. When hold ends, a half-transparent copy is made and
 * Moving begins. UpdateStep carries the copy to the target at 3 units per second and plays release
 * on arrival. When release ends, WaitForRotation turns the copy toward no rotation for about a
 * second. Then the hand is hidden, the contour switched off, the copy destroyed and the scenario
 * finished; Stop does the same teardown.
 */
using System;
using UnityEngine;

class DragAndTapStateHandScenario : HandScenario
{
    private HandStates _currentState;
    private GameObject _ghostGameObject;
    private float _rotationTimer;

    public DragAndTapStateController _stateController;

    public DragAndTapStateHandScenario(BaseStateController stateController)
    {
        _stateController = (DragAndTapStateController) stateController;
    }

    public override void Start()
    {   
        // The offset is added in x and y only, so the hand keeps the controller's depth.
        Hand.transform.position = _stateController.transform.position + new Vector3(_stateController.tutorialHandDeltaX,
                                           _stateController.tutorialHandDeltaY, 0);
        
        _rotationTimer = 0;
        if (_stateController.Contour != null)
        {
            _stateController.Contour.SetActive(true);
        }

        Hand.StartAnimation(HandPointerController.Hold);
        Hand.OnAnimationFinished += OnAnimationFinished;
    }

    private void OnAnimationFinished(String animationName)
    {
        switch (animationName)
        {
            case HandPointerController.Hold:
                _currentState = HandStates.Moving;
                _ghostGameObject = new GameObject("Object ghost");
                _ghostGameObject.transform.position = _stateController.transform.position;
                _ghostGameObject.transform.rotation = _stateController.transform.rotation;
                _ghostGameObject.transform.localScale = _stateController.transform.localScale;
                var renderer = _ghostGameObject.AddComponent<SpriteRenderer>();
                
                SpriteRenderer spriteRenderer;
                
                // A tip sprite renderer, when set, supplies the look of the copy; otherwise the
                // controller's own sprite is used.
                if (_stateController.tipSpriteRenederer != null)
                {
                    spriteRenderer = _stateController.tipSpriteRenederer;
                }
                else
                {
                    spriteRenderer = _stateController.GetComponent<SpriteRenderer>();
                }
                
                renderer.sprite = spriteRenderer.sprite;
                renderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0.5f);
                renderer.sortingLayerName = "MiK_ActiveObjects";

                break;
            case HandPointerController.Release:
                // Release ending does not finish the scenario; it hands control to the rotation
                // phase in UpdateStep.
                _currentState = HandStates.WaitForRotation;
                break;
        }
    }

    public override void UpdateStep()
    {
        base.UpdateStep();
        switch (_currentState)
        {
            case HandStates.Moving:
                Hand.transform.position = Vector3.MoveTowards(Hand.transform.position,
                    _stateController.dragEndPosition, Time.deltaTime * 3);
                
                _ghostGameObject.transform.position = Hand.transform.position;

                if (Hand.transform.position == new Vector3(_stateController.dragEndPosition.x,
                    _stateController.dragEndPosition.y, Hand.transform.position.z))
                {
                    _currentState = HandStates.Releasing;
                    Hand.StartAnimation(HandPointerController.Release);
                }

                break;
            
            case HandStates.WaitForRotation:
                _rotationTimer += Time.deltaTime;
                // The lerp factor is the elapsed time, growing each frame. At 60 fps it rises by
                // about 0.017 per frame, and at 1 Lerp returns identity, so the copy ends up
                // unrotated.
                _ghostGameObject.transform.rotation =
                    Quaternion.Lerp(_ghostGameObject.transform.rotation, Quaternion.identity, _rotationTimer);
                if (_rotationTimer >= 1)
                {
                    Hand.Hide();
                    // Unsubscribing happens here rather than when release ends, because this is
                    // the point where the scenario really finishes.
                    Hand.OnAnimationFinished -= OnAnimationFinished;
                    if (_stateController.Contour != null)
                    {
                        _stateController.Contour.SetActive(false);
                    }
                    if (_ghostGameObject != null)
                    {
                        UnityEngine.Object.Destroy(_ghostGameObject);
                    }
                    IsFinished = true;
                }
                break;
        }
    }

    public override void Stop()
    {
        Hand.Hide();
        Hand.OnAnimationFinished -= OnAnimationFinished;
        if (_stateController.Contour != null)
        {
            _stateController.Contour.SetActive(false);
        }
        if (_ghostGameObject != null)
        {
            UnityEngine.Object.Destroy(_ghostGameObject);
        }
        IsFinished = true;
    }
}
