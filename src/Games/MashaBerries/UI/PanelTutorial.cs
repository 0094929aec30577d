/*
 * Tutorial panel that hides the jar panel while it is shown, shows the jar panel again when it is
 * hidden, and toggles its own GameObject.
 */
using Games.MashaBerries.GameEngine;
using UnityEngine;

namespace Games.MashaBerries.UI
{
    public class PanelTutorial : PanelBase
    {
        private GameObject _jarPanel;

        protected override void InitializeInherit(GameEngineToken token)
        {
        }
        protected override void DestroyInherit(GameEngineToken token)
        {
        }
        public void Activate()
        {
            HideJars(true);
            GetGameObject().SetActive(true);
        }
        public void Deactivate()
        {
            HideJars(false);
            GetGameObject().SetActive(false);
        }

        void HideJars(bool hide)
        {
            // Jars are toggled only when the loaded scene is named MashaBerries; in other scenes
            // only the panel itself changes.
            if (Application.loadedLevelName != "MashaBerries")
            {
                return;
            }
            if (!_jarPanel)
            {
                // Looked up once and cached. GameObject.Find returns only active objects, so the
                // first lookup needs PanelJars to be active.
                _jarPanel = GameObject.Find("PanelJars");
            }
            _jarPanel.SetActive(!hide);
        }
    }
}
