/*
 * Holds scene references for the bear paws: a BearPawsController and two marker transforms whose
 * world positions mark the hidden and shown placements. The setup and teardown hooks are empty.
 */
using Games.MashaBerries.GameEngine;
using Games.MashaBerries.GameEngine.Managers.BearPawsManager.Controllers;
using UnityEngine;

namespace Games.MashaBerries.UI
{
    public class PanelBearPaws : PanelBase
    {
        public BearPawsController bearPawsController;

        public Transform hideTransform;

        public Transform showTransform;

        protected override void InitializeInherit(GameEngineToken token)
        {
        }
        protected override void DestroyInherit(GameEngineToken token)
        {
        }
        public BearPawsController GetBearPawsController()
        {
            return bearPawsController;
        }
        /// <summary>
        /// Reads the marker's current world position on each call, so moving the marker in the
        /// scene changes the result.
        /// </summary>
        public Vector3 GetHidePosition()
        {
            return hideTransform.position;
        }
        public Vector3 GetShowPosition()
        {
            return showTransform.position;
        }
    }
}
