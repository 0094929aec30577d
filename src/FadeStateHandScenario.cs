/*
 * Shows a single tap on a fade-state object. The hand plays a click at the controller while its
 * contour is shown. The end of the click, or Stop, hides the hand, switches the contour off,
 * unsubscribes and finishes.
 */
using System;
using UnityEngine;

class FadeStateHandScenario : HandScenario
{
    public FadeStateController _stateController;

    public FadeStateHandScenario(BaseStateController stateController)
    {
        _stateController = (FadeStateController) stateController;
    }

    public override void Start()
    {
        Hand.transform.position = _stateController.transform.position;

        Hand.StartAnimation(HandPointerController.Click);
        if (_stateController.Contour != null)
        {
            _stateController.Contour.SetActive(true);
        }
        // The subscription is removed on every exit path, so a restarted scenario does not receive
        // events twice.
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
        // The IsFinished setter also hides the UI tip.
        IsFinished = true;
    }

    private void OnAnimationFinished(String animationName)
    {
        switch (animationName)
        {
            // Only the click is handled, and other animation names are ignored.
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
