/*
 * Shows a tutorial hand clicking on a zoom-in target and displays the target's optional contour
 * while it runs. Either the Click animation ending or Stop hides the hand and contour,
 * unsubscribes the handler and marks the scenario finished.
 */
using UnityEngine;

public class ZoomInStateHandScenario : HandScenario
{
    public ZoomInStateController _stateController;

    public ZoomInStateHandScenario(BaseStateController stateController)
    {
        _stateController = (ZoomInStateController)stateController;
    }

    public override void Start()
    {
        Hand.transform.position = _stateController.transform.position;
        Hand.StartAnimation("Click");
        if (_stateController.Contour != null)
        {
            _stateController.Contour.SetActive(true);
        }
        // Subscribed after the animation starts; the handler reacts only to "Click".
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
        // Also set by the Click branch, so Stop after a finished click only repeats the cleanup.
        IsFinished = true;
    }

    private void OnAnimationFinished(string animationName)
    {
        switch (animationName)
        {
            case "Click":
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
