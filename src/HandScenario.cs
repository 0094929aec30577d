/*
 * Base class for tutorial hand scenarios. Update forwards to UpdateStep, which counts _waitTime
 * down by frame time and, once it reaches zero, sets IsStarted and calls Start once. Subclasses
 * call base.UpdateStep first and then run their own per-frame logic.
 */
using UnityEngine;

public abstract class HandScenario
{
    protected HandPointerController Hand;

    public bool IsStarted = false;
    public bool IsPaused = false;

    private bool _isFinished = false;
    
    
    public bool IsFinished
    {
        get
        {
            return _isFinished;
        }
        set
        {
            _isFinished = value;
            // Only a true value hides the tip, and setting false leaves the UI alone.
            if (_isFinished)
            {
                UIController.HideTip();
            }
        }
    }

    public abstract void Start();

    public abstract void Stop();
    
    /// <summary>
    /// Start is delayed by this many seconds, one by default.
    /// </summary>
    protected float _waitTime = 1f;

    public HandScenario()
    {
        // Every scenario drives the same hand instance returned by GetInstance.
        Hand = HandPointerController.GetInstance();
    }

    public void Update()
    {
        UpdateStep();
    }
    
    public virtual void UpdateStep()
    {
        if (!IsStarted)
        {
            if (_waitTime <= 0)
            {
                // IsStarted is set before Start runs, so this branch cannot call Start a second
                // time.
                IsStarted = true;
                Start();
            }
            else
            {
                _waitTime -= Time.deltaTime;
            }
        }
    }   
}
