/*
 * Shows a single tap on a two-state tap object. The hand plays a click at the controller with any
 * contour shown. The end of the click, or Stop, hides the hand, switches the contour off,
 * unsubscribes the handler and marks the scenario finished.
 */
using System;
using UnityEngine;

class TwoStatesTapStateHandScenario : HandScenario
{
    private HandStates _currentState;
    private GameObject _ghostGameObject;
    private float _rotationTimer;

    public TwoStatesTapStateController _stateController;

    public TwoStatesTapStateHandScenario(BaseStateController stateController)
    {
        _stateController = (TwoStatesTapStateController) stateController;
    }

    public override void Start()
    {
        Hand.transform.position = _stateController.transform.position;

        Hand.StartAnimation(HandPointerController.Click);
        if (_stateController.Contour != null)
        {
            // The contour is switched on only while the hand is showing, and both exit paths
            // switch it off again.
            _stateController.Contour.SetActive(true);
        }
        Hand.OnAnimationFinished += OnAnimationFinished;
    }

    public override void Stop()
    {
        Hand.Hide();
        if (_stateController.Contour != null)
        {
            _stateController.Contour.SetActive(false);
        }
        Hand.OnAnimationFinished -= OnAnimationFinished;
        IsFinished = true;
    }

    private void OnAnimationFinished(String animationName)
    {
        switch (animationName)
        {
            // Any animation other than the click is ignored, so the scenario finishes only when
            // the click ends or Stop is called.
            case HandPointerController.Click:
                Hand.Hide();
                if (_stateController.Contour != null)
                {
                    _stateController.Contour.SetActive(false);
                }
                
                Hand.OnAnimationFinished -= OnAnimationFinished;
                IsFinished = true;
                break;
        }
    }
}
