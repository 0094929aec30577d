/*
 * Demonstrates dragging a washer. The hand plays Hold at the washer's position minus handDelta,
 * and then a half-transparent clone of the washer plays its Moving animation while the hand
 * follows it each step. After that, Release plays, the dust is reset and the clone is destroyed.
 * The hand's and the ghost's animation-finished events both feed the same handler, so the
 * animation name decides the next step.
 */
using UnityEngine;

class WasherStateHandScenario : HandScenario
{
    private HandStates _currentState;
    private Vector3 _tutorialEndPosition;
    private GhostWasherController _ghostWasher;

    public WasherController _stateController;

    public WasherStateHandScenario(BaseStateController stateController)
    {
        _stateController = (WasherController)stateController;
    }

    public override void Start()
    {
        Hand.transform.position = _stateController.transform.position - _stateController.handDelta;
        Hand.StartAnimation("Hold");
        _tutorialEndPosition = Hand.transform.position;
        _tutorialEndPosition.x -= 2.5f;
        Hand.OnAnimationFinished += OnAnimationFinished;
        // Dust progress is fixed here, and both Release and Stop reset it.
        _stateController.Dust.FixProgress();
    }

    public void OnAnimationFinished(string animationName)
    {
        switch (animationName)
        {
            case "Hold":
                GameObject tmp = Object.Instantiate(_stateController.gameObject) as GameObject;
                // The clone's animator is enabled through its WasherController before that
                // component is destroyed, since that component holds the animator reference.
                tmp.GetComponent<WasherController>().animator.enabled = true;
                Object.Destroy(tmp.GetComponent<WasherController>());
                _ghostWasher = tmp.gameObject.AddComponent<GhostWasherController>();
                _ghostWasher.Init(_stateController.deltaX, _stateController.deltaY);
                _ghostWasher.Dust = _stateController.Dust;
                _ghostWasher.name = "Ghost Washer";
                SpriteRenderer rend = _ghostWasher.GetComponent<SpriteRenderer>();
                rend.sortingOrder++;
                rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, 0.5f);
                rend.sortingLayerName = "MiK_ActiveObjects";
                // Subscribed so that the ghost's Moving animation ending returns to this handler.
                _ghostWasher.OnAnimationFinished += OnAnimationFinished;
                _ghostWasher.gameObject.SetActive(true);
                if (_ghostWasher.animator != null)
                {
                    _ghostWasher.animator.enabled = true;
                }
                _ghostWasher.StartAnimation("Moving");
                _currentState = HandStates.Moving;
                break;

            case "Moving":
                // Freezes the ghost in its final pose before the hand plays Release.
                _ghostWasher.animator.enabled = false;
                _currentState = HandStates.Releasing;
                Hand.StartAnimation("Release");
                break;

            case "Release":
                Hand.Hide();
                _stateController.Dust.Reset();
                _ghostWasher.OnAnimationFinished -= OnAnimationFinished;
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

        switch (_currentState)
        {
            case HandStates.Moving:
                // Keeps the hand at the same offset from the ghost as from the washer: with a
                // handDelta of (0.5, -1, 0), the hand sits 0.5 to the left and 1 above.
                Hand.transform.position = _ghostWasher.transform.position - _stateController.handDelta;
                break;
        }
    }

    public override void Stop()
    {
        Hand.Hide();
        _stateController.Dust.Reset();
        if (_ghostWasher != null)
        {
            // Disables the animator and unsubscribes before destroying the clone, so no further
            // Moving event reaches this handler.
            _ghostWasher.animator.enabled = false;
            _ghostWasher.OnAnimationFinished -= OnAnimationFinished;
            Object.Destroy(_ghostWasher.gameObject);
        }
        Hand.OnAnimationFinished -= OnAnimationFinished;
        IsFinished = true;
    }
}
