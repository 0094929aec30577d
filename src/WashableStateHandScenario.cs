/*
 * Drives a tutorial hand for a washable object. If the object is ready to wash at start, the hand
 * waits and then plays Hold over the washer. When Hold finishes, a half-transparent copy of the
 * washer is created and carried with the hand left to a first point, then right to an end point,
 * after which Release plays and the dust is reset. If it is not ready, the hand plays one Click
 * and finishes. Every ending path hides the hand, unsubscribes from its animation event, destroys
 * any ghost and sets IsFinished.
 */
using UnityEngine;

public class WashableStateHandScenario : HandScenario
{

    private HandStates _currentState;
    private Vector3 _firstPosition;
    private Vector3 _tutorialEndPosition;
    private Vector3 _targetPosition;
    private GhostWasherController _ghostWasher;

    public WashableObjectController _stateController;

    public WashableStateHandScenario(BaseStateController stateController)
    {
        _stateController = (WashableObjectController)stateController;
    }

    public override void Start()
    {
        // When ready, the state becomes Waiting and UpdateStep starts the demonstration; otherwise
        // only the Click branch of OnAnimationFinished ends the scenario.
        if (_stateController.IsReadyToWash)
        {
            _stateController.dustController.FixProgress();
            _currentState = HandStates.Waiting;
        }
        else
        {
            Hand.StartAnimation("Click");
        }

        Hand.transform.position = _stateController.transform.position;
        _tutorialEndPosition = Hand.transform.position;
        // Overwritten when the Waiting branch starts the demonstration.
        _tutorialEndPosition.x -= 5f;

        Hand.OnAnimationFinished += OnAnimationFinished;
    }

    private void OnAnimationFinished(string animationName)
    {
        switch (animationName)
        {
            case "Click":
                Hand.Hide();
                Hand.OnAnimationFinished -= OnAnimationFinished;
                if (_ghostWasher != null)
                {
                    Object.Destroy(_ghostWasher.gameObject);
                }
                IsFinished = true;
                break;

            case "Hold":
                Debug.Log("Hold");
                _currentState = HandStates.Moving;
                // The ghost is a clone of the washer whose WasherController is replaced by a
                // GhostWasherController, drawn one sorting order higher on the active-objects
                // layer at half alpha.
                GameObject tmp = Object.Instantiate(_stateController.washerController.gameObject) as GameObject;
                Object.Destroy(tmp.GetComponent<WasherController>());
                _ghostWasher = tmp.gameObject.AddComponent<GhostWasherController>();
                // Passes the real washer's deltaX and deltaY to the ghost.
                _ghostWasher.Init(_stateController.washerController.deltaX, _stateController.washerController.deltaY);
                _ghostWasher.Dust = _stateController.dustController;
                _ghostWasher.name = "Ghost Washer";
                SpriteRenderer rend = _ghostWasher.GetComponent<SpriteRenderer>();
                rend.sortingOrder++;
                rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, 0.5f);
                rend.sortingLayerName = "MiK_ActiveObjects";
                _ghostWasher.gameObject.SetActive(true);
                break;

            case "Release":
                Hand.Hide();
                // The ghost's Dust was set to this object's dust controller at Hold, so this
                // resets the real dust.
                _ghostWasher.Dust.Reset();
                Hand.OnAnimationFinished -= OnAnimationFinished;
                if (_ghostWasher != null)
                {
                    Object.Destroy(_ghostWasher.gameObject);
                }
                IsFinished = true;
                break;
        }
    }

    public override void UpdateStep()
    {
        base.UpdateStep();

        if (IsStarted)
        {
            switch (_currentState)
            {
                case HandStates.Moving:
                    // Moves at 3 units per second; MoveTowards returns the target exactly once
                    // within one step, so the equality checks below are reached. With first and
                    // end points 2.5 apart, the move between them takes about 0.83 s.
                    Hand.transform.position = Vector3.MoveTowards(Hand.transform.position, _targetPosition, Time.deltaTime * 3f);
                    _ghostWasher.transform.position = Hand.transform.position;
                    // Reaching the first point switches the target to the end point; reaching the
                    // end point starts Release and leaves Moving, so the hand stops there.
                    if (Hand.transform.position == _targetPosition)
                    {
                        if (Hand.transform.position == _tutorialEndPosition)
                        {
                            _currentState = HandStates.Releasing;
                            Hand.StartAnimation("Release");
                        }
                        if (Hand.transform.position == _firstPosition)
                        {
                            _targetPosition = _tutorialEndPosition;
                        }
                    }
                    break;

                case HandStates.Waiting:
                    // Polled every step until the object reports ready; the tip cloud hides only
                    // if no dragged controller is stored.
                    if (_stateController.IsReadyToWash)
                    {
                        Debug.Log("Start tutorial");
                        UIController.HideTip();
                        IsPaused = false;
                        _currentState = HandStates.Holding;
                        Hand.StartAnimation("Hold");
                        Hand.transform.position = _stateController.washerController.transform.position;
                        // The first and end points are 1.25 to the left and right of the object at
                        // its height, so the ghost sweeps 2.5 units across it.
                        _firstPosition = new Vector3(_stateController.transform.position.x - 1.25F, _stateController.transform.position.y, _stateController.transform.position.z);
                        _tutorialEndPosition = new Vector3(_stateController.transform.position.x + 1.25F, _stateController.transform.position.y, _stateController.transform.position.z);
                        _targetPosition = _firstPosition;
                    }
                    break;
            }
        }
    }

    public override void Stop()
    {
        // Unlike the Release branch, the dust is reset only if a ghost was created.
        Hand.Hide();
        if (_ghostWasher != null)
        {
            _ghostWasher.Dust.Reset();
        }
        Hand.OnAnimationFinished -= OnAnimationFinished;
        if (_ghostWasher != null)
        {
            Object.Destroy(_ghostWasher.gameObject);
        }
        IsFinished = true;
    }
}
