using System.Collections.Generic;
using System.Linq;
using Games.MashaBerries.Core;
using Games.MashaBerries.GameEngine.Managers.BarriesManager.Controllers;
using Games.MashaBerries.GameEngine.Managers.GameManager;
using Games.MashaBerries.GameEngine.Managers.Jars;
using Games.MashaBerries.GameEngine.Managers.Jars.Controllers;
using Games.MashaBerries.UI;
using Games.MashaBerries.Types;
using UnityEngine;

namespace Games.MashaBerries.GameEngine.Managers.BarriesManager
{
    /// <summary>
    /// Spawns berries, timers and candies up to the level's object limit, keeps track of live
    /// controllers, and handles click, drag and wrong-tap removal.
    /// </summary>
    public class BerriesManager : ManagerBase
    {
        PanelSpawnAreas panelSpawnAreas;
        PanelSpawnCarrot panelSpawnCarrot;
        JarManager jarManager;
        Games.MashaBerries.GameEngine.Managers.GameManager.GameManager gameManager;

        BRITETIX_Timer showBarryTimer;
        BerryTypes activeBerryTypes;

        int maxBerriesShowCount;
        int currentBerriesCount;

        /// <summary>
        /// Counts spawns; every 10th spawn gives a timer, every 15th (not also a 10th) a candy, and
        /// every 20th may give a golden berry.
        /// </summary>
        int showBerriesIncrementer = 1;
        int rightCollectBerriesIncrementer = 1;

        bool postponeGolden = false;

        List<BerryTypes> createTypeFromList;
        List<BerriesController> berriesControllers;

        /// <summary>
        /// The type created last; it is left out of the next random pick.
        /// </summary>
        BerryTypes prevCreatedBerryTypes = BerryTypes.Carrot;
        WrongTouchDetectorState wrongTouchDetectorState;

        BerriesController clickedBerriesController;
        BRITETIX_Timer wrongClickBerryDestroyTimer;

        /// <summary>
        /// Resets per-round state and resolves panels and managers; GetManager only works here
        /// because the engine has already built its list.
        /// </summary>
        protected override void InitializeInherit(GameEngineToken token)
        {
            postponeGolden = false;
            berriesControllers = new List<BerriesController>();

            createTypeFromList = new List<BerryTypes>()
            {
                BerryTypes.Carrot,
                BerryTypes.Cherry,
                BerryTypes.Cones,
                BerryTypes.Raspberry,
                BerryTypes.Strawberry
            };

            panelSpawnAreas = GameEngine.GetInstance().GetPanel<PanelSpawnAreas>();
            panelSpawnCarrot = GameEngine.GetInstance().GetPanel<PanelSpawnCarrot>();
            jarManager = GameEngine.GetInstance().GetManager<JarManager>();
            gameManager = GameEngine.GetInstance().GetManager<Games.MashaBerries.GameEngine.Managers.GameManager.GameManager>();
            showBarryTimer = new BRITETIX_Timer();
        }

        enum WrongTouchDetectorState
        {
            Deactivated,
            ActivationWaiting,
            Activated,
        }

        protected override void StartInherit(GameEngineToken token)
        {

        }

        /// <summary>
        /// Tap-to-select flow: after a berry is selected, a touch starts 0.25 s; if the finger is
        /// lifted after that and a second touch comes, a further 0.15 s passes; then, if the berry
        /// is not flying to a jar, its jar shakes and the berry is removed.
        /// </summary>
        protected override void UpdateInherit(GameEngineToken token)
        {
            if (clickedBerriesController != null)
            {
                if (Input.touchCount > 0 && wrongClickBerryDestroyTimer == null)
                {
                    wrongTouchDetectorState = WrongTouchDetectorState.Deactivated;
                    wrongClickBerryDestroyTimer = new BRITETIX_Timer().Wait(0.25f);
                }
                else if (wrongClickBerryDestroyTimer != null && wrongClickBerryDestroyTimer.IfReady() == true && Input.touchCount == 0 && wrongTouchDetectorState == WrongTouchDetectorState.Deactivated)
                {
                    wrongTouchDetectorState = WrongTouchDetectorState.ActivationWaiting;
                }
                else if (wrongClickBerryDestroyTimer != null && wrongClickBerryDestroyTimer.IfReady() == true && Input.touchCount > 0 && wrongTouchDetectorState == WrongTouchDetectorState.ActivationWaiting)
                {
                    wrongClickBerryDestroyTimer = new BRITETIX_Timer().Wait(0.15f);
                    wrongTouchDetectorState = WrongTouchDetectorState.Activated;
                }

                if(wrongTouchDetectorState == WrongTouchDetectorState.Activated && clickedBerriesController.MoveingToJar() == false && wrongClickBerryDestroyTimer != null && wrongClickBerryDestroyTimer.IfReady() == true)
                {
                    jarManager.ShakeJar(clickedBerriesController.GetBerryTypes());
                    clickedBerriesController.Destroy();
                }
            }
        }

        protected override void FixedUpdateInherit(GameEngineToken token)
        {
            // Создание новых.

            BerriesGameParameters currentLevelSettings = gameManager.GetLevelSettings();

            // The limit is reread every step, so a level change takes effect on the next spawn
            // check.
            maxBerriesShowCount = currentLevelSettings.objectsCount;

            if (currentBerriesCount < maxBerriesShowCount && showBarryTimer.IfReady() == true)
            {
                List<BerryTypes> itemToCreateList = new List<BerryTypes>();

                foreach (BerryTypes valueStar in createTypeFromList)
                {
                    itemToCreateList.Add(valueStar);
                }

                // Исключаем из выбора предыдущий объект (теоритически не должно в такое встречаться).
                itemToCreateList.Remove(prevCreatedBerryTypes);

                // Получаем информацию о банках.
                List<JarController> jarControllers = jarManager.GetJarControllers();

                // Ограничение по заполнению банок.
                for (int i = itemToCreateList.Count - 1; i > -1; i--)
                {
                    bool valueCheckStatus = false;
                    BerryTypes valueBerriesType = itemToCreateList[i];

                    foreach (JarController valueJarController in jarControllers)
                    {
                        if (valueJarController.GetBerryTypes() != valueBerriesType) continue;

                        valueCheckStatus = true;

                        // Требуемая банка полна - убираем из списка.
                        if (valueJarController.IfFull() == true)
                        {
                            itemToCreateList.Remove(valueBerriesType);
                        }

                        break;
                    }

                    // Такой банки на поле нет - убираем из списка.
                    if (valueCheckStatus == false)
                    {
                        itemToCreateList.Remove(valueBerriesType);
                    }
                }

                if (itemToCreateList.Count > 0)
                {
                    BerryTypes valueNewCreatedBerryTypes = BerryTypes.Strawberry;
                    bool newIfMakeInShowBerriesIncrementer = true;
                    bool newAllowGolden = true;

                    // Example: at counter 10 or 20 a timer, at 15 a candy; at 30 the check for 10
                    // wins, so it is a timer.
                    if (showBerriesIncrementer % 10 == 0)
                    {
                        valueNewCreatedBerryTypes = BerryTypes.Timer;
                    }
                    else if (showBerriesIncrementer % 15 == 0)
                    {
                        valueNewCreatedBerryTypes = BerryTypes.Candy;
                    }

                    //Только одна золота ягодка в игре
                    if (valueNewCreatedBerryTypes != BerryTypes.Strawberry)
                    {
                        if (berriesControllers.FirstOrDefault( berry => berry.IfGolden() ) != null )
                        {
                            valueNewCreatedBerryTypes = BerryTypes.Strawberry;
                            newIfMakeInShowBerriesIncrementer = false;
                            newAllowGolden = false;
                        }
                    }

                    if (valueNewCreatedBerryTypes != BerryTypes.Strawberry)
                    {
                        CreateBerry(valueNewCreatedBerryTypes, true, false);
                    }
                    else
                    {
                        // Создаём выбранный объект.
                        prevCreatedBerryTypes = itemToCreateList[UnityEngine.Random.Range(0, itemToCreateList.Count)];
                        CreateBerry(prevCreatedBerryTypes, newIfMakeInShowBerriesIncrementer, newAllowGolden);
                    }
                }
                else
                {
                    // If no jar can take a berry, it is checked again after 0.2 s instead of on
                    // every step.
                    showBarryTimer.Wait(0.2d);
                }
            }
        }

        protected override void DestroyInherit(GameEngineToken token)
        {
            foreach (BerriesController valueBerriesController in berriesControllers)
            {
                Object.Destroy(valueBerriesController.GetGameObject());
            }
        }

        /// <summary>
        /// Spawning can fail quietly: if the random position overlaps an existing item, nothing is
        /// created, and the next FixedUpdate tries again, since the timer has not been reset.
        /// </summary>
        void CreateBerry(BerryTypes berryTypes, bool makeinShowBerriesIncrementer, bool allowGolden)
        {
            // Поиск позиции.
            Vector3 valuePosition = panelSpawnAreas.GetRandomPosition(berryTypes);

            // Проверка на пересечение с другими барри.
            if (CheckBerriesInteraction(valuePosition.x, valuePosition.y, 40, 40) == true)
            {
                return;
            }

            if (berryTypes == BerryTypes.Timer)
            {
                SoundManager.Instance.PlaySound("clock_appear", false, false);
            }

            if (berryTypes == BerryTypes.Candy)
            {
                SoundManager.Instance.PlaySound("candy_appear", false, false);
            }

            if (berryTypes != BerryTypes.Timer && berryTypes != BerryTypes.Candy)
            {
                SoundManager.Instance.PlaySound("berry_appear", false, false);

                // Запрещаем таку же ягоду выпадать при следующем создании.
                createTypeFromList.Remove(prevCreatedBerryTypes);
            }

            currentBerriesCount++;

            // Устанавливаем таймер.
            BerriesGameParameters currentLevelSettings = gameManager.GetLevelSettings();
            showBarryTimer.Wait(currentLevelSettings.delayBetweenShows);

            if (makeinShowBerriesIncrementer == true)
            {
                showBerriesIncrementer++;
            }

            // Golden is allowed on every 20th counter, or when an earlier golden was put off;
            // while a timer or candy is on the field it is put off again.
            var valueNewAllowGolden = allowGolden && (postponeGolden || showBerriesIncrementer % 20 == 0);

            if (valueNewAllowGolden == true)
            {
                bool valueCreatedTimerOrCandy =
                    berriesControllers.FirstOrDefault(berry => berry.GetBerryTypes() == BerryTypes.Candy) != null ||
                    berriesControllers.FirstOrDefault(berry => berry.GetBerryTypes() == BerryTypes.Timer) != null;


                if (valueCreatedTimerOrCandy == true)
                {
                    valueNewAllowGolden = false;
                    postponeGolden = true;
                }
                else
                {
                    postponeGolden = false;
                }
            }

            // Создание барри.
            BerriesController valueBerriesController =
                panelSpawnAreas.CreateBerry(berryTypes, valueNewAllowGolden, valuePosition);
            berriesControllers.Add(valueBerriesController);
            // Parented under the carrot panel after creation, so localPosition in the overlap
            // check is measured in that panel's space.
            valueBerriesController.GetTransform().SetParent(panelSpawnCarrot.GetTransform());

            valueBerriesController.OnBeginDragAction += ListenerBeginDragAction;
            valueBerriesController.OnEndDragAction += ListenerEndDragAction;
            valueBerriesController.OnDestroyAction += ListenerDestroyAction;
            valueBerriesController.OnClickAction += ListenerClickAction;

            float valueTimerTime = currentLevelSettings.showTime;
            // The life time comes from the current level settings at the moment of creation.
            valueBerriesController.SetLifeTimer(valueTimerTime);
        }

        public void PauseBerriesLifeTimer()
        {
            foreach (BerriesController valueBerriesController in berriesControllers)
            {
                valueBerriesController.PauseBerriesLifeTimer();
            }
        }

        public void ResumeBerriesLifeTimer()
        {
            foreach (BerriesController valueBerriesController in berriesControllers)
            {
                valueBerriesController.ResumeBerriesLifeTimer();
            }
        }

        public void RightCollectBerriesIncrement()
        {
            rightCollectBerriesIncrementer ++;
        }

        /// <summary>
        /// Treats both boxes as centered with half-extents: the new item uses width and height,
        /// existing items use the per-type sizes. Example: a carrot at x=0 spans -20..20 and y
        /// -150..150.
        /// </summary>
        public bool CheckBerriesInteraction(float x, float y, int width, int height)
        {
            foreach (BerriesController valueBerriesController in berriesControllers)
            {
                float createdPositionX = valueBerriesController.transform.localPosition.x;
                float createdPositionY = valueBerriesController.transform.localPosition.y;
                float possiblePositionX = x;
                float possiblePositionY = y;

                // Default half-size 80 by 80 applies to timer, candy and any type not listed.
                int createdWidth = 80;
                int createdHeight = 80;
                switch (valueBerriesController.GetBerryTypes())
                {
                    case BerryTypes.Cones:
                        createdWidth = 30;
                        createdHeight = 45;
                        break;
                    // Morkow
                    case BerryTypes.Carrot:
                        createdWidth = 20;
                        createdHeight = 150;
                        break;
                    case BerryTypes.Cherry:
                        createdWidth = 35;
                        createdHeight = 45;
                        break;
                    case BerryTypes.Strawberry:
                        createdWidth = 25;
                        createdHeight = 45;
                        break;
                    case BerryTypes.Raspberry:
                        createdWidth = 25;
                        createdHeight = 45;
                        break;
                }

                // Увеличиваем, так как берма увеличивается при нажатии.
                if (valueBerriesController.IfGolden() == true)
                {
                    createdHeight += 15;
                }

                float createdLeft = createdPositionX - createdWidth;
                float createdRight = createdPositionX + createdWidth;
                float createdTop = createdPositionY - createdHeight;
                float createdDown = createdPositionY + createdHeight;

                float possibleLeft = possiblePositionX - width;
                float possibleRight = possiblePositionX + width;
                float possibleTop = possiblePositionY - height;
                float possibleDown = possiblePositionY + height;

                bool valueInteractionByWidth = false;
                bool valueInteractionByHeight = false;

                // The edge tests use strict comparisons, so boxes whose edges exactly coincide are
                // not counted as overlapping on that axis.
                if (createdRight > possibleLeft && createdRight < possibleRight ||
                    createdLeft > possibleLeft && createdLeft < possibleRight)
                {
                    valueInteractionByWidth = true;
                }

                if (createdDown > possibleTop && createdDown < possibleDown ||
                    createdTop > possibleTop && createdTop < possibleDown)
                {
                    valueInteractionByHeight = true;
                }

                // The reverse test catches the case where one box lies entirely inside the other
                // on an axis.
                if (valueInteractionByWidth == false)
                {
                    if (possibleRight > createdLeft && possibleRight < createdRight ||
                        possibleLeft > createdLeft && possibleLeft < createdRight)
                    {
                        valueInteractionByWidth = true;
                    }
                }

                if (valueInteractionByHeight == false)
                {
                    if (possibleDown > createdTop && possibleDown < createdDown ||
                        possibleTop > createdTop && possibleTop < createdDown)
                    {
                        valueInteractionByHeight = true;
                    }
                }

                if (valueInteractionByWidth == true && valueInteractionByHeight == true)
                {
                    return true;
                }
            }

            return false;
        }

        void ListenerBeginDragAction(BerriesController script)
        {
            activeBerryTypes = script.GetBerryTypes();
        }

        private void ListenerClickAction(BerriesController script)
        {
            if (clickedBerriesController != null)
            {
                // Происходит смена выделенного барри.

                // Трясём банкой предыдущего барри.
                jarManager.ShakeJar(clickedBerriesController.GetBerryTypes());

                // Уничтожаем перенесённое барри.
                clickedBerriesController.Destroy();
            }

            // Запоминаем новое барри.
            clickedBerriesController = script;

            // Подсвечиваем банку подообно барри.
            jarManager.GlowJar(clickedBerriesController.GetBerryTypes(), clickedBerriesController);
        }

        /// <summary>
        /// A drag always ends the berry: CheckJar handles it, then it is destroyed whether or not
        /// it was placed.
        /// </summary>
        void ListenerEndDragAction(BerriesController script)
        {
            jarManager.CheckJar(script, true);
            script.Destroy();
        }

        void ListenerDestroyAction(BerriesController script)
        {
            // A berry leaving a full field delays the next spawn by the level interval, so the
            // freed slot is not refilled at once.
            if (currentBerriesCount == maxBerriesShowCount)
            {
                BerriesGameParameters currentLevelSettings = gameManager.GetLevelSettings();
                showBarryTimer.Wait(currentLevelSettings.delayBetweenShows);
            }

            currentBerriesCount--;

            // Only regular berries return to the type pool; timers and candies were never in it.
            if (script.GetBerryTypes() != BerryTypes.Timer && script.GetBerryTypes() != BerryTypes.Candy)
            {
                createTypeFromList.Add(script.GetBerryTypes());
            }

            berriesControllers.Remove(script);

            // Отключение свечения банок.
            foreach (var jarController in jarManager.GetJarControllers())
            {
                jarController.DisableGlow();
            }

            // Clearing the selection and its timer stops the wrong-tap flow from acting on a
            // removed berry.
            if (clickedBerriesController == script)
            {
                clickedBerriesController = null;
                wrongClickBerryDestroyTimer = null;
            }
        }

        public BerryTypes GetActiveBerryType()
        {
            return activeBerryTypes;
        }
    }
}
