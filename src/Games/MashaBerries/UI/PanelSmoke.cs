/*
 * Holds the smoke UI references and returns each through a getter: an image, its RectTransform,
 * and two RectTransforms marking the begin and end poses. The setup and teardown hooks are empty.
 */
using Games.MashaBerries.GameEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Games.MashaBerries.UI
{
    public class PanelSmoke : PanelBase
    {
        public RectTransform smokeTransform;

        public Image smokeImage;

        public RectTransform beginPose;

        public RectTransform endPose;

        protected override void InitializeInherit(GameEngineToken token)
        {
        }
        protected override void DestroyInherit(GameEngineToken token)
        {
        }
        public Image GetSmokeImage()
        {
            return smokeImage;
        }
        public RectTransform GetSmokeRectTransform()
        {
            return smokeTransform;
        }
        public RectTransform GetBeginPose()
        {
            return beginPose;
        }
        public RectTransform GetEndPose()
        {
            return endPose;
        }
    }
}
