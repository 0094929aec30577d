/*
 * Takes the bear-paw controller from PanelBearPaws during initialization, moves it out of view
 * with Hide, and forwards jar take and put requests to it; the start, update, fixed-update and
 * destroy hooks do nothing.
 */
using Games.MashaBerries.GameEngine.Managers.BearPawsManager.Controllers;
using Games.MashaBerries.GameEngine.Managers.Jars.Controllers;
using Games.MashaBerries.UI;

namespace Games.MashaBerries.GameEngine.Managers.BearPawsManager
{
    public class BearPawsManager : ManagerBase
    {
        public BearPawsController bearPawsController;

        protected override void InitializeInherit(GameEngineToken token)
        {
            bearPawsController = GameEngine.GetInstance().GetPanel<PanelBearPaws>().GetBearPawsController();
            bearPawsController.Hide();
        }

        protected override void StartInherit(GameEngineToken token)
        {

        }

        protected override void UpdateInherit(GameEngineToken token)
        {

        }

        protected override void FixedUpdateInherit(GameEngineToken token)
        {

        }

        protected override void DestroyInherit(GameEngineToken token)
        {

        }

        /// <summary>
        /// Both forwarders rely on InitializeInherit having set the controller.
        /// </summary>
        public void TakeAwayTheJar(JarController jar)
        {
            bearPawsController.TakeAwayTheJar(jar);
        }

        public void PutThejar(JarController jar)
        {
            bearPawsController.PutThejar(jar);
        }
    }
}
