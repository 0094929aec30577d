/*
 * Shows a tap on an object, a move to a marked drop point and a second tap there. Start shows the
 * contour if there is one, puts the marker at dragEndPosition, resets the click count and plays a
 * click. When the first click ends, Moving begins, and UpdateStep moves the hand at 3 units per
 * second. On reaching the point's x and y it plays a second click. When that click ends, or Stop
 * runs, the hand and marker are hidden, the contour is switched off and the scenario finishes.
 */
using System;
using UnityEngine;

class DragAndTapMarkerStateHandScenario : HandScenario
{
    private HandStates _currentState;
    private GameObject _ghostGameObject;
    private int _clicksCount = 0;

    public DragAndTapStateController _stateController;

    public DragAndTapMarkerStateHandScenario(BaseStateController stateController)
    {
        _stateController = (DragAndTapStateController) stateController;
    }

    public override void Start()
    {
        Hand.transform.position = _stateController.transform.position;

        Hand.StartAnimation(HandPointerController.Click);    
        if (_stateController.Contour != null)
        {
            _stateController.Contour.SetActive(true);
        }
        Hand.ShowMarker(_stateController.dragEndPosition, _stateController);
        // The count is reset on each start so that the first click after Start always leads to the
        // move.
        _clicksCount = 0;
        Hand.OnAnimationFinished += OnAnimationFinished;
    }

    private void OnAnimationFinished(String animationName)
    {
        switch (animationName)
        {
            case HandPointerController.Click:
                ++_clicksCount;
                // The first click brings the count to 1 and starts the move; the second brings it
                // to 2 and finishes.
                if (_clicksCount <= 1)
                {
                    _currentState = HandStates.Moving;
                }
                else
                {
                    Hand.Hide();
                    Hand.HideMarker();
                    Hand.OnAnimationFinished -= OnAnimationFinished;
                    IsFinished = true;
                    if (_stateController.Contour != null)
                    {
                        _stateController.Contour.SetActive(false);
                    }
                }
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

                if (Hand.transform.position == new Vector3(_stateController.dragEndPosition.x,
                    _stateController.dragEndPosition.y, Hand.transform.position.z))
                {
                    // Clicking has no case in UpdateStep, so the hand stays at the point while the
                    // second click plays.
                    _currentState = HandStates.Clicking;
                    Hand.StartAnimation(HandPointerController.Click);
                }

                break;
        }
    }

    public override void Stop()
    {
        Hand.Hide();
        Hand.HideMarker();
        if (_stateController.Contour != null)
        {
            _stateController.Contour.SetActive(false);
        }
        Hand.OnAnimationFinished -= OnAnimationFinished;
        IsFinished = true;
    }
}
