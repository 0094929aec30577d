/*
 * Animates a pair of bear paws that carry a jar away or bring one back, as two-step state machines
 * driven by the controller's MoveTo3D stop event. TakeAwayTheJar and PutThejar set a start
 * position, begin the first move and subscribe the listeners. ListenerMovingStop starts the second
 * move on the first stop and unsubscribes on the second. The jar moves through its own
 * JarController with the same target offset and speed, so it travels with the paws, and an
 * interruption unsubscribes at once, ending the sequence.
 */
using Games.MashaBerries.Core;
using Games.MashaBerries.GameEngine.Managers.Jars.Controllers;
using Games.MashaBerries.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Games.MashaBerries.GameEngine.Managers.BearPawsManager.Controllers
{
    public class BearPawsController : MonoBehaviour
    {
        /// <summary>
        /// The task says which sequence is running; the state says which of its two moves the next
        /// stop event ends.
        /// </summary>
        private enum BearPawsTask
        {
            None,
            TakeJar,
            PutJar
        }

        private enum BearPawsState
        {
            TakeJarShowPaws,
            TakeJarTakeAwayTheJar,
            PutJarPutTheJar,
            PutJarHidePaws
        }

        public GameObject leftPawAnimatorGameObject;
        public GameObject rightPawAnimatorGameObject;

        private Transform hashTransform;
        private GameObject hashGameObject;
        private MoveTo3D hashMoveTo3D;

        private BearPawsTask bearPawsTask;
        private BearPawsState bearPawsState;

        private JarController takingJarController;

        /// <summary>
        /// Each speed is passed both to the paws' MoveTo3D and to the jar, keeping the two in step.
        /// </summary>
        private readonly float takeJarSpeed = 1.2f;
        private readonly float putJarSpeed = 1.2f;

        private PanelBearPaws panelBearPaws;

        public void Hide()
        {
            GetTransform().localPosition = new Vector3(-210, -620);
        }

        public Transform GetTransform()
        {
            return hashTransform ?? (hashTransform = transform);
        }

        public GameObject GetGameObject()
        {
            return hashGameObject ?? (hashGameObject = gameObject);
        }

        public MoveTo3D GetMoveTo3D()
        {
            return hashMoveTo3D ?? (hashMoveTo3D = GetGameObject().GetComponent<MoveTo3D>() ?? GetGameObject().AddComponent<MoveTo3D>());
        }

        public void TakeAwayTheJar(JarController jar)
        {
            takingJarController = jar;
            
            Vector3 jarPosition = takingJarController.GetTransform().position;
            // Aligns the world x with the jar, then sets the local y to -650, so the paws start
            // below the jar at a fixed height in the parent's space.
            GetTransform().position = new Vector3(jarPosition.x, -650);
            GetTransform().localPosition = new Vector3(GetTransform().localPosition.x, -650);

            // The paws stop 5 units below the jar's world y.
            Vector3 moveToPosition = new Vector3(jarPosition.x, jarPosition.y - 5);

            GetMoveTo3D().MoveToStart(moveToPosition, takeJarSpeed);
            GetMoveTo3D().OnMovingStop += ListenerMovingStop;
            GetMoveTo3D().OnMovingInterruption += ListenerMovingInterruption;
            GetMoveTo3D().DisableStrictlyMode();

            // The paw children start spread out at local x -236.6 and 229.2 and close inward to
            // -140.4 and 133 after a 0.3 delay; the put sequence reverses these values.
            leftPawAnimatorGameObject.transform.localPosition = new Vector3(-236.6f, -10.2f, 0);
            (leftPawAnimatorGameObject.GetComponent<MoveTo3D>() ?? leftPawAnimatorGameObject.AddComponent<MoveTo3D>()).MoveToStart(new Vector3(-140.4f, -10.2f, 0), 1.5f, true).SetDelayTimer(0.3f);

            rightPawAnimatorGameObject.transform.localPosition = new Vector3(229.2f, -10.2f, 0);
            (rightPawAnimatorGameObject.GetComponent<MoveTo3D>() ?? rightPawAnimatorGameObject.AddComponent<MoveTo3D>()).MoveToStart(new Vector3(133, -21.3f, 0), 1.5f, true).SetDelayTimer(0.3f);
            
            bearPawsTask = BearPawsTask.TakeJar;
            // The first stop event in this state drops the paws and the jar by 300.
            bearPawsState = BearPawsState.TakeJarShowPaws;
        }

        public void PutThejar(JarController jar)
        {
            // Looked up on first use: the panels are found only when the round starts.
            if (panelBearPaws == null)
                panelBearPaws = GameEngine.GetInstance().GetPanel<PanelBearPaws>();
            // The paws start 5 units below the jar, then paws and jar rise together, at the same
            // x, to the panel's show height.
            Vector3 jarPosition = jar.GetTransform().position;
            GetTransform().position = jarPosition - new Vector3(0, 5f);
            GetMoveTo3D().MoveToStart(new Vector3(jarPosition.x, panelBearPaws.GetShowPosition().y), putJarSpeed);

            jar.PutThejar(new Vector3(jarPosition.x, panelBearPaws.GetShowPosition().y), putJarSpeed);
            GetMoveTo3D().OnMovingStop += ListenerMovingStop;
            GetMoveTo3D().OnMovingInterruption += ListenerMovingInterruption;
            GetMoveTo3D().EnableStrictlyMode();

            bearPawsTask = BearPawsTask.PutJar;
            bearPawsState = BearPawsState.PutJarPutTheJar;
        }

        private void ListenerMovingStop(MoveTo3D script)
        {
            if(bearPawsTask == BearPawsTask.TakeJar)
            {
                switch (bearPawsState)
                {
                    case BearPawsState.TakeJarShowPaws:
                        // Drops the paws 300 below their current position and sends the jar the
                        // same target and speed, so they leave together.
                        GetMoveTo3D().MoveToStart(new Vector3(GetTransform().position.x, GetTransform().position.y - 300), takeJarSpeed);
                        bearPawsState = BearPawsState.TakeJarTakeAwayTheJar;

                        takingJarController.TakeAwayTheJar(new Vector3(GetTransform().position.x, GetTransform().position.y - 300), takeJarSpeed);
                    break;

                    case BearPawsState.TakeJarTakeAwayTheJar:
                        // The second stop ends the sequence; unsubscribing keeps later MoveTo3D
                        // events out of this state machine.
                        GetMoveTo3D().OnMovingStop -= ListenerMovingStop;
                        GetMoveTo3D().OnMovingInterruption -= ListenerMovingInterruption;
                    break;
                }
            }
            else if(bearPawsTask == BearPawsTask.PutJar)
            {
                switch (bearPawsState)
                {
                    case BearPawsState.PutJarPutTheJar:
                        // After placing the jar, the paws drop 300 and the paw children spread
                        // back out from the closed positions, using takeJarSpeed.
                        GetMoveTo3D().MoveToStart(new Vector3(GetTransform().position.x, GetTransform().position.y - 300), putJarSpeed);

                        leftPawAnimatorGameObject.transform.localPosition = new Vector3(-140.4f, -10.2f, 0);
                        (leftPawAnimatorGameObject.GetComponent<MoveTo3D>() ?? leftPawAnimatorGameObject.AddComponent<MoveTo3D>()).MoveToStart(new Vector3(-236.6f, -10.2f, 0), takeJarSpeed, true);

                        rightPawAnimatorGameObject.transform.localPosition = new Vector3(133, -21.3f, 0);
                        (rightPawAnimatorGameObject.GetComponent<MoveTo3D>() ?? rightPawAnimatorGameObject.AddComponent<MoveTo3D>()).MoveToStart(new Vector3(229.2f, -10.2f, 0), takeJarSpeed, true);

                        bearPawsState = BearPawsState.PutJarHidePaws;
                    break;

                    case BearPawsState.PutJarHidePaws:
                        GetMoveTo3D().OnMovingStop -= ListenerMovingStop;
                        GetMoveTo3D().OnMovingInterruption -= ListenerMovingInterruption;
                    break;
                }
            }
        }

        /// <summary>
        /// Any interruption abandons the sequence by unsubscribing both listeners; the task and
        /// state are left as they were.
        /// </summary>
        private void ListenerMovingInterruption(MoveTo3D script)
        {
            GetMoveTo3D().OnMovingStop -= ListenerMovingStop;
            GetMoveTo3D().OnMovingInterruption -= ListenerMovingInterruption;
        }
    }
}
