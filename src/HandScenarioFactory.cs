/*
 * Picks a hand scenario for a state controller by testing its runtime type in a fixed order and
 * returning the first match. Only the drag-and-animation scenario receives the index. Any
 * controller that matches no test gets a DragAndTapStateHandScenario.
 */
using UnityEngine;
using UnityEngine.Serialization;

public static class HandScenarioFactory
{
    /// <summary>
    /// The index defaults to 1. Because the first matching is test wins, a controller type deriving
    /// from one listed earlier takes that earlier scenario.
    /// </summary>
    public static HandScenario GetItem(BaseStateController stateController, int index = 1)
    {
        if (stateController is TapStateController)
        {
            return new TapStateHandScenario(stateController);
        }
        
        if (stateController is FadeStateController)
        {
            return new FadeStateHandScenario(stateController);
        }

        if (stateController is AvatarDragStateController)
        {
            return new AvatarDragStateHandScenario(stateController);
        }

        if (stateController is DragAndTapStateController)
        {
            if (index == 1)
            {
                return new DragAndTapStateHandScenario(stateController);
            }
            return new DragAndTapStateHandScenario(stateController);
        }
        if (stateController is WasherController)
        {
            return new WasherStateHandScenario(stateController);
        }
        
        if (stateController is WashableObjectController)
        {
            return new WashableStateHandScenario(stateController);
        }
        
        if (stateController is CleanableController)
        {
            return new CleanableControllerHandScenario(stateController);
        }
        
        if (stateController is DragStateController)
        {
            return new DragStateHandScenario(stateController);
        }
        
        if (stateController is DragAndAnimationStateController)
        {
            // An index of 0 makes this scenario show the tiling demo when the object is waiting
            // for tiling.
            return new DragAndAnimationStateHandScenario(stateController, index);
        }
        
        if (stateController is TwoStatesTapStateController)
        {
            return new TwoStatesTapStateHandScenario(stateController);
        }
        
        if (stateController is ZoomInStateController)
        {
            return new ZoomInStateHandScenario(stateController);
        }
        
        if (stateController is ZoomOutStateController)
        {
            return new ZoomOutStateHandScenario(stateController);
        }
        
        if (stateController is CreatureSpoonController)
        {
            return new SpoonBodyStateHandScenario(stateController);
        }
        
        // This fallback's constructor casts to DragAndTapStateController, so it requires a
        // controller of that type.
        return new DragAndTapStateHandScenario(stateController);
    }
}
