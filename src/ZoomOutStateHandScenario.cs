/*
 * Finishes at once on Start and on Stop with no hand shown; the animation handler is empty and is
 * not subscribed here.
 */
using UnityEngine;

public class ZoomOutStateHandScenario : HandScenario
{
    public ZoomOutStateController _stateController;

    public ZoomOutStateHandScenario(BaseStateController stateController)
    {
        _stateController = (ZoomOutStateController)stateController;
    }

    public override void Start()
    {
        IsFinished = true;
    }

    public override void Stop()
    {
        IsFinished = true;
    }

    private void OnAnimationFinished(string animationName)
    {
    }
}
