/*
 * Owns the row of jars in the jar panel: it creates jars from per-type prefabs, places them at
 * evenly spaced slots, checks whether a berry overlaps the jar of its type, and replaces jars once
 * they fill. A filled jar is queued in takeAwayTheJars and handed to the bear paws manager when
 * takeAwayTheJarTimer is ready. When that jar destroys itself, the jars to its right slide left
 * one slot and its berry type is queued in putNewJars. FixedUpdateInherit then creates the queued
 * jar at the end of the row, and the bear paws manager brings it in. Once that jar has been put, a
 * one-second timer lets the next filled jar be taken.
 */
using System.Collections.Generic;
using Games.MashaBerries.Core;
using Games.MashaBerries.GameEngine;
using Games.MashaBerries.GameEngine.Managers.BarriesManager.Controllers;
using Games.MashaBerries.GameEngine.Managers.BearPawsManager;
using Games.MashaBerries.GameEngine.Managers.Jars.Controllers;
using Games.MashaBerries.Managers.Jars.Settings;
using Games.MashaBerries.Types;
using Games.MashaBerries.UI;
using Project;
using UnityEngine;
using System.Linq;

namespace Games.MashaBerries.GameEngine.Managers.Jars
{
    public class JarManager : ManagerBase
    {
        /// <summary>
        /// Seconds between a jar being destroyed and its replacement being created.
        /// </summary>
        private float putNewJarsDelay = 0.5f;

        private PanelJars panelJars;
        private BearPawsManager.BearPawsManager bearPawsManager;

        private List<JarController> jarControllers;

        // TAKE AWAY
        private List<JarController> takeAwayTheJars;
        private BRITETIX_Timer takeAwayTheJarTimer;

        // SETTINGS
        private JarSettings jarSettings;
        private int startPoseX;
        private int startPoseY;
        private int distBetweenJars;

        // PUT NEW
        private List<BerryTypes> putNewJars;
        private BRITETIX_Timer putNewJarsTimer;
        private BerriesGameParameters gameParameters;

        #region ManagerBase

        protected override void InitializeInherit(GameEngineToken token)
        {
            gameParameters = (BerriesGameParameters)Project.Gameplay.Context.Game.GetSpecificParams();
            putNewJars = new List<BerryTypes>();
            takeAwayTheJars = new List<JarController>();
            takeAwayTheJarTimer = new BRITETIX_Timer();
            // Slot 0 sits at x = 205, and resting jars sit at y = 55.
            startPoseX = 205;
            startPoseY = 55;

            int actualCount = 0;
            // Spreads the jars over 640 units with jarsCount - 1 gaps. For example, 3 jars give
            // 640 / 2 = 320, so the slots sit at x = 205, 525 and 845.
            if (gameParameters.jarsCount - 1 > 0)
            {
                actualCount = gameParameters.jarsCount - 1;
            }
            distBetweenJars = (int)(640 / (float)actualCount);

            jarSettings = GameEngine.GetInstance().GetSettings<JarSettings>();

            panelJars = GameEngine.GetInstance().GetPanel<PanelJars>();
            bearPawsManager = GameEngine.GetInstance().GetManager<BearPawsManager.BearPawsManager>();
            jarControllers = new List<JarController>();
            InitJars(gameParameters.jarsCount);
        }

        private void InitJars(float jarsCount)
        {
            List<BerryTypes> berryTypesList = new List<BerryTypes>() {
                BerryTypes.Carrot,
                BerryTypes.Cherry,
                BerryTypes.Cones,
                BerryTypes.Raspberry,
                BerryTypes.Strawberry,
            };
            // Each pass picks a random remaining type and removes it, so the starting jars never
            // share a type; with jarsCount 3, two of the five types are left over.
            for (int i = 0; i < jarsCount; i++)
            {
                var randomIndex = Random.Range(0, berryTypesList.Count);
                var item = berryTypesList[randomIndex];
                CreateJar(item, false);
                berryTypesList.Remove(item);
            }
            // The leftover types are queued first, so they are used before any type freed by a
            // destroyed jar.
            foreach (var item in berryTypesList)
            {
                putNewJars.Add(item);
            }
        }

        protected override void StartInherit(GameEngineToken token)
        {
        }

        protected override void UpdateInherit(GameEngineToken token)
        {

        }

        protected override void FixedUpdateInherit(GameEngineToken token)
        {
            // Only one queued jar is created per ready timer. The timer is then cleared, so the
            // next creation waits for ListenerDestroyAction to set a new one.
            if (putNewJarsTimer != null && putNewJarsTimer.IfReady())
            {
                if (putNewJars.Count > 0)
                {
                    CreateJar(putNewJars[0], true);
                    putNewJars.RemoveAt(0);
                    putNewJarsTimer = null;
                }
            }

            // After a take the timer is null, so further filled jars wait until
            // ListenerHaveBeingPutAction sets a new one-second timer when a replacement jar lands.
            if (takeAwayTheJarTimer != null)
            {
                if (takeAwayTheJars.Count > 0)
                {
                    if (takeAwayTheJarTimer.IfReady())
                    {
                        bearPawsManager.TakeAwayTheJar(takeAwayTheJars[0]);
                        takeAwayTheJars.RemoveAt(0);
                        takeAwayTheJarTimer = null;
                    }
                }
            }
        }

        protected override void DestroyInherit(GameEngineToken token)
        {
            // Destroys the jar objects still in the list; jars already removed by
            // ListenerDestroyAction are not touched.
            foreach (var item in jarControllers)
            {
                Object.Destroy(item.GetGameObject());
            }
        }

        #endregion

        #region JarManager

        public JarController CreateJar(BerryTypes berryTypes, bool withAnimation)
        {
            Transform prefab = null;
            switch (berryTypes)
            {
                case BerryTypes.Carrot:
                    prefab = jarSettings.GetCarrotJarPrefab();
                    break;
                case BerryTypes.Cherry:
                    prefab = jarSettings.GetCherryJarPrefab();
                    break;
                case BerryTypes.Cones:
                    prefab = jarSettings.GetConesJarPrefab();
                    break;
                case BerryTypes.Raspberry:
                    prefab = jarSettings.GetRaspberryJarPrefab();
                    break;
                case BerryTypes.Strawberry:
                    prefab = jarSettings.GetStrawberryJarPrefab();
                    break;
            }
            // A new jar goes into the next free slot, at count times the spacing from slot 0.
            // Animated jars start at y = -300, below the row, while the others are placed directly
            // at startPoseY.
            var pos = withAnimation ? new Vector3(startPoseX + jarControllers.Count * distBetweenJars, -300) : new Vector3(startPoseX + jarControllers.Count * distBetweenJars, startPoseY);
            var instance = BRITETIX_Helper.Instantiate(prefab, panelJars.GetTransform(), pos).gameObject.AddComponent<JarController>();
            // Sibling index 1 puts the jar early in the panel's draw order, so siblings with
            // higher indexes draw over it.
            instance.GetTransform().SetSiblingIndex(1);
            if (withAnimation)
            {
                // The bear paws manager moves the jar into place; when that move ends, the jar
                // raises OnHaveBeingPutAction.
                bearPawsManager.PutThejar(instance);
            }
            instance.SetBerryTypes(berryTypes);
            // The manager subscribes to all four jar events and removes these subscriptions again
            // in ListenerDestroyAction.
            instance.OnFilledAction += ListenerFilledAction;
            instance.OnAddAmountAction += ListenerAddAmountAction;
            instance.OnDestroyAction += ListenerDestroyAction;
            instance.OnHaveBeingPutAction += ListenerHaveBeingPutAction;
            jarControllers.Add(instance);
            return instance;
        }

        public void ShakeJar(BerryTypes berryTypes)
        {
            var jarController = FindJarController(berryTypes);
            if (jarController != null)
            {
                jarController.Shake();
            }
        }

        public void GlowJar(BerryTypes berryTypes, BerriesController berriesController)
        {
            var jarController = FindJarController(berryTypes);
            if (jarController != null)
            {
                jarController.EnableGlow(berriesController);
            }
        }

        public JarController FindJarController(BerryTypes berryTypes)
        {
            // Returns the first jar of the type, or null when none is on screen, for instance
            // while its replacement is still queued.
            return jarControllers.FirstOrDefault(jarController => jarController.GetBerryTypes() == berryTypes);
        }

        public List<JarController> GetJarControllers()
        {
            return jarControllers;
        }

        #endregion

        #region Signals

        private void ListenerHaveBeingPutAction(JarController script)
        {
            takeAwayTheJarTimer = new BRITETIX_Timer().Wait(1);
        }

        private void ListenerFilledAction(JarController script)
        {
            // Filled jars are taken in the order in which they filled.
            takeAwayTheJars.Add(script);
        }

        private void ListenerAddAmountAction(JarController script)
        {

        }

        private void ListenerDestroyAction(JarController script)
        {
            // Removing the jar first shifts later jars down one index, so the loop below sends
            // each jar right of the removed one to the slot of its new index. With jars at 205,
            // 525 and 845 and the middle one destroyed, the jar at 845 becomes index 1 and moves
            // to 525.
            jarControllers.Remove(script);

            script.OnFilledAction -= ListenerFilledAction;
            script.OnAddAmountAction -= ListenerAddAmountAction;
            script.OnDestroyAction -= ListenerDestroyAction;
            script.OnHaveBeingPutAction -= ListenerHaveBeingPutAction;

            for (var i = 0; i < jarControllers.Count; i++)
            {
                var jarController = jarControllers[i];
                if (jarController.GetTransform().position.x > script.GetTransform().position.x)
                {
                    jarController.MoveAside(new Vector3(startPoseX + i * distBetweenJars, startPoseY));
                }
            }

            // The freed type is appended to the queue, so it returns at the end of the row after
            // the delay and any types queued before it.
            putNewJarsTimer = new BRITETIX_Timer().Wait(putNewJarsDelay);
            putNewJars.Add(script.GetBerryTypes());
        }

        /// <summary>
        /// Проверяет, положили ли ягоду в банку
        /// </summary>
        /// <param name="script">Ягода, которую положили в банку</param>
        /// <param name="realCheck">Нужно ли делать проверку на то правильно ли унас засунули ягоду в банку</param>
        public bool CheckJar(BerriesController script, bool realCheck)
        {
            // Only the first jar whose type matches the berry is tested, because the break at the
            // end of the loop body ends the search whether or not they overlap.
            var figured = false;

            foreach (var jarController in jarControllers)
            {
                //Проверка типов ягод
                if (script.GetBerryTypes() != jarController.GetBerryTypes()) continue;

                var posBerryX = script.transform.position.x;
                var posBerryY = script.transform.position.y;

                var posJarX = jarController.transform.position.x;
                var posJarY = jarController.transform.position.y;

                // Half-sizes of the berry's box are 80 by 80 unless its type sets smaller ones; a
                // golden berry gets 15 more in height.
                var widthBerry = 80;
                var heightBerry = 80;

                switch (script.GetBerryTypes())
                {
                    case BerryTypes.Cones:
                        widthBerry = 30;
                        heightBerry = 45;
                        break;
                    case BerryTypes.Carrot:
                        widthBerry = 20;
                        heightBerry = 150;
                        break;
                    case BerryTypes.Cherry:
                        widthBerry = 35;
                        heightBerry = 45;
                        break;
                    case BerryTypes.Strawberry:
                        widthBerry = 25;
                        heightBerry = 45;
                        break;
                    case BerryTypes.Raspberry:
                        widthBerry = 25;
                        heightBerry = 45;
                        break;
                }

                if (script.IfGolden())
                {
                    heightBerry += 15;
                }

                var berryLeft = posBerryX - widthBerry;
                var berryRight = posBerryX + widthBerry;

                var berryUp = posBerryY - heightBerry;
                var berryDown = posBerryY + heightBerry;

                // The jar's box reaches 75 to each side in x and 80 above and below in y around
                // its position.
                var jarLeft = posJarX - 75;
                var jarRight = posJarX + 75;
                var jarUp = posJarY - 80;
                var jarDown = posJarY + 80;

                var touchedWidth = false;
                var touchedHeight = false;

                // The boxes overlap on an axis when an edge of one lies strictly inside the other.
                // A carrot at x = 300 spans 280 to 320, and a jar at x = 380 spans 305 to 455; 320
                // lies inside the jar's span, so touchedWidth is set.
                if ((berryRight > jarLeft && berryRight < jarRight) ||
                    (berryLeft > jarLeft && berryLeft < jarRight))
                {
                    touchedWidth = true;
                }
                if ((berryDown > jarUp && berryDown < jarDown) ||
                    (berryUp > jarUp && berryUp < jarDown))
                {
                    touchedHeight = true;
                }

                // The reverse test covers a jar edge lying inside the berry box, as when the berry
                // is wider than the jar. Boxes whose edges match exactly fail both tests, because
                // all the comparisons are strict.
                if (!touchedWidth)
                {
                    if ((jarRight > berryLeft && jarRight < berryRight) ||
                        (jarLeft > berryLeft && jarLeft < berryRight))
                    {
                        touchedWidth = true;
                    }
                }

                if (!touchedHeight)
                {
                    if ((jarDown > berryUp && jarDown < berryDown) ||
                        (jarUp > berryUp && jarUp < berryDown))
                    {
                        touchedHeight = true;
                    }
                }

                if (touchedWidth && touchedHeight)
                {
                    figured = true;

                    // With realCheck false, the method only reports a hit, so a caller can test a
                    // position without filling or scoring.
                    if (realCheck)
                    {
                        jarController.TopUp(script);
                    }
                }
                break;
            }
            // A real check that misses shakes the jar of the berry's type, if one is on screen.
            if (figured == false && realCheck)
            {
                ShakeJar(script.GetBerryTypes());
            }
            return figured;
        }

        #endregion
    }
}
