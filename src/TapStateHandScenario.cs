/*
 * Shows a single tap on a tap-state object. The hand plays a click at the controller with the
 * contour shown. The end of the click, or Stop, hides the hand, switches the contour off,
 * unsubscribes and finishes.
 */
using System;
using UnityEngine;

class TapStateHandScenario : HandScenario
{
    public TapStateController _stateController;

    public TapStateHandScenario(BaseStateController stateController)
    {
        _stateController = (TapStateController) stateController;
    }

    public override void Start()
    {
        Hand.transform.position = _stateController.transform.position;

        Hand.StartAnimation(HandPointerController.Click);
        // The contour is optional, and every use of it checks for null.
        if (_stateController.Contour != null)
        {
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
        // Setting IsFinished also hides the UI tip through the base class setter.
        IsFinished = true;
    }

    private void OnAnimationFinished(String animationName)
    {
        switch (animationName)
        {
            // Only the end of the click matters here; other animation names leave the scenario
            // running.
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
