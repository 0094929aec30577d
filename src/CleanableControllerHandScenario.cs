/*
 * Runs a washing tutorial hand for a cleanable object. If the object is not ready to wash, Start
 * only plays a click, and the end of that click finishes the scenario. If it is ready, Start fixes
 * the dust progress and enters Waiting. While IsReadyToWash holds, UpdateStep then plays hold at
 * the washer and sets a path 1.25 units left of the object, then 1.25 units right. When hold ends,
 * the washer is cloned as a half-transparent ghost that follows the hand; reaching the right point
 * plays release. The end of release, or Stop, resets the dust, destroys the ghost and finishes.
 */
using System;
using UnityEngine;

public class CleanableControllerHandScenario : HandScenario
{
    private HandStates _currentState;
    private Vector3 _firstPosition;
    private Vector3 _tutorialEndPosition;
    private Vector3 _targetPosition;
    
    private GhostWasherController _ghostWasher;


    public CleanableController _stateController;

    public CleanableControllerHandScenario(BaseStateController stateController)
    {
        _stateController = (CleanableController) stateController;
    }

    public override void Start()
    {
        if (_stateController.IsReadyToWash)
        {
            // The dust progress fixed here is reset when release ends, or when Stop runs while a
            // ghost exists.
            _stateController.washerController.Dust.FixProgress();
            _currentState = HandStates.Waiting;
        }
        else
        {
            Hand.StartAnimation(HandPointerController.Click);
        }

        // When stateCounter is 1 the hand starts at the sink singleton; otherwise it starts at the
        // object.
        if (_stateController.stateCounter == 1)
        {
            Hand.transform.position = SinkController.GetInstance().transform.position;
        }
        else
        {
            Hand.transform.position = _stateController.transform.position;
        }

        // This end point lies 5 units left of the start; for example, a hand at (3,0,0) gives
        // (-2,0,0). The Waiting branch replaces it before any movement.
        _tutorialEndPosition = Hand.transform.position;
        _tutorialEndPosition.x -= 5f;

        Hand.OnAnimationFinished += OnAnimationFinished;
    }

    private void OnAnimationFinished(String animationName)
    {
        switch (animationName)
        {
            // Click ends the not-ready path. A ghost is destroyed only if a hold already created
            // one.
            case HandPointerController.Click:
                Hand.Hide();
                Hand.OnAnimationFinished -= OnAnimationFinished;
                if (_ghostWasher != null)
                {
                    UnityEngine.Object.Destroy(_ghostWasher.gameObject);
                }
                IsFinished = true;
                break;
            case HandPointerController.Hold:
                Debug.Log("Hold");
                _currentState = HandStates.Moving;
                // The whole washer object is cloned. Its WasherController is removed and a
                // GhostWasherController with the same delta offsets is added, and it shares the
                // real washer's Dust.
                GameObject ghostClone = UnityEngine.Object.Instantiate(_stateController.washerController.gameObject) as GameObject;
                UnityEngine.Object.Destroy(ghostClone.GetComponent<WasherController>());
                _ghostWasher = ghostClone.gameObject.AddComponent<GhostWasherController>();
                _ghostWasher.Init(_stateController.washerController.deltaX, _stateController.washerController.deltaY);
                _ghostWasher.Dust = _stateController.washerController.Dust;
                _ghostWasher.name = "Ghost Washer";
                
                var spriteRenderer = _ghostWasher.GetComponent<SpriteRenderer>();
                // Raising the sorting order by one draws the ghost above sprites in its original
                // order.
                ++spriteRenderer.sortingOrder;

                spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0.5f);
                spriteRenderer.sortingLayerName = "MiK_ActiveObjects";
                // Instantiate copies the source's active flag, so the clone is activated
                // explicitly in case the washer was inactive.
                _ghostWasher.gameObject.SetActive(true);
                break;
            
            case HandPointerController.Release:
                Hand.Hide();
                // The shared Dust is reset so the demo's effect on it is undone before the ghost
                // goes away.
                _ghostWasher.Dust.Reset();
                Hand.OnAnimationFinished -= OnAnimationFinished;
                if (_ghostWasher != null)
                {
                    UnityEngine.Object.Destroy(_ghostWasher.gameObject);
                }
                IsFinished = true;
                break;
        }
    }

    public override void UpdateStep()
    {
        base.UpdateStep();
        // Nothing below runs until the base delay has called Start.
        if (IsStarted == false)
        {
            return;
        }                
                
        switch (_currentState)
        {
            case HandStates.Moving:
                Hand.transform.position = Vector3.MoveTowards(Hand.transform.position,
                    _targetPosition, Time.deltaTime * 3);
                
                
                _ghostWasher.transform.position = Hand.transform.position;

                // The end point is tested before the first point, so release fires only on the
                // second arrival. For example, an object at x=4 gives first x=2.75 and end x=5.25:
                // the hand goes to 2.75, is retargeted, then reaches 5.25 and releases.
                if (Hand.transform.position == _targetPosition)
                {
                    if (Hand.transform.position == _tutorialEndPosition)
                    {
                        _currentState = HandStates.Releasing;
                        Hand.StartAnimation(HandPointerController.Release);
                    }

                    if (Hand.transform.position == _firstPosition)
                    {
                        _targetPosition = _tutorialEndPosition;
                    }
                }

                break;
            case HandStates.Waiting:
                // The scenario polls each frame until the object becomes ready, then clears
                // IsPaused and hides the tip.
                if (_stateController.IsReadyToWash)
                {
                    Debug.Log("Start tutorial");
                    UIController.HideTip();

                    IsPaused = false;
                    _currentState = HandStates.Holding;
                    Hand.StartAnimation(HandPointerController.Hold);
                    // The hand jumps to the washer, so the hold animation plays on it before the
                    // drag path begins.
                    Hand.transform.position = _stateController.washerController.transform.position;
                    
                    _firstPosition = new Vector3(_stateController.transform.position.x - 1.25f,
                        _stateController.transform.position.y,
                        _stateController.transform.position.z);

                    _tutorialEndPosition = new Vector3(_stateController.transform.position.x + 1.25f,
                        _stateController.transform.position.y,
                        _stateController.transform.position.z);

                    _targetPosition = _firstPosition;
                }
               
                break;
        }
    }

    public override void Stop()
    {
        Hand.Hide();
        if (_ghostWasher != null)
        {
            // The dust is reset only when a ghost was created, since only the hold path changes
            // it.
            _ghostWasher.Dust.Reset();
        }
        Hand.OnAnimationFinished -= OnAnimationFinished;
        if (_ghostWasher != null)
        {
            UnityEngine.Object.Destroy(_ghostWasher.gameObject);
        }
        IsFinished = true;
    }
}
