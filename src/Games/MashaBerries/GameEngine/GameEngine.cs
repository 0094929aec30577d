using System.Collections.Generic;
using Games.MashaBerries.GameEngine.Managers;
using Games.MashaBerries.GameEngine.Managers.BarriesManager;
using Games.MashaBerries.GameEngine.Managers.GameManager;
using Games.MashaBerries.GameEngine.Managers.Jars;
using Games.MashaBerries.GameEngine.Settings;
using Games.MashaBerries.Managers.Settings;
using Games.MashaBerries.UI;
using Project;
using Project.Events;
using Project.GameSettings;
using UnityEngine;

namespace Games.MashaBerries.GameEngine
{
    /// <summary>
    /// Central MonoBehaviour of the game scene; owns the manager list, looks up canvases, panels
    /// and settings, and forwards gameplay lifecycle and pause events to the managers.
    /// </summary>
    public class GameEngine : MonoBehaviour, IEventListener<GameEvent>, IGameplayElement
    {
        private SkeletonAnimation mashaSkeletonAnimation;

        [HeaderAttribute("Canvases:")]
        [SerializeField] private CanvasBase[] canvases;

        [HeaderAttribute("Settings:")]
        [SerializeField] private GameEngineSettings settings;

        [HeaderAttribute("Others:")]
        public Camera mainCanvasCamera;
        public CanvasInterface canvasInterface;
        public Transform avatarPlace;
        public GameObject mashaSkeletonAnimationEasy;
        public GameObject mashaSkeletonAnimationNormal;
        public GameObject mashaSkeletonAnimationHard;
        

        private GameObject hashGameObject;
        private List<ManagerBase> managersList;
        static private GameEngine instance;
        private GameEngineToken gameEngineToken;

        /// <summary>
        /// The static instance is assigned in the constructor, so GetInstance returns the most
        /// recently constructed engine; managers reach it through GetInstance during Initialize.
        /// </summary>
        public GameEngine()
        {
            instance = this;
        }

        static public GameEngine GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Registration with Gameplay and the event bus mirrors OnDisable, so a disabled engine
        /// receives no GameStart, GameUpdate or pause events.
        /// </summary>
        private void OnEnable()
        {
            Project.Gameplay.AddElement(this);
            Project.Events.Notification<GameEvent>.AddListener(this);
        }

        private void OnDisable()
        {
            Project.Gameplay.RemoveElement(this);
            Project.Events.Notification<GameEvent>.RemoveListener(this);
        }

        private void Awake()
        {
            // When the scene runs without a prepared context, a test context is created so the
            // gameplay loop can still be started.
            if (Gameplay.Context == null)
                Gameplay.Init(new Project.Examples.TestContext());

            Gameplay.Run();

            // Exactly one character variant is instantiated per difficulty; with any other
            // difficulty value mashaSkeletonAnimation stays null and the parenting below throws.
            switch (App.CurrentDifficulty)
            {
                case DifficultyMode.Easy:
                    mashaSkeletonAnimation = (Instantiate(mashaSkeletonAnimationEasy, new Vector3(0, 0, 0), avatarPlace.rotation) as GameObject).GetComponent<SkeletonAnimation>();
                    
                    break;
                case DifficultyMode.Normal:
                    mashaSkeletonAnimation = (Instantiate(mashaSkeletonAnimationNormal, new Vector3(0, 0, 0), avatarPlace.rotation) as GameObject).GetComponent<SkeletonAnimation>();
                    break;
                case DifficultyMode.Hard:
                    mashaSkeletonAnimation = (Instantiate(mashaSkeletonAnimationHard, new Vector3(0, 0, 0), avatarPlace.rotation) as GameObject).GetComponent<SkeletonAnimation>();
                    break;
            }

            // Parent first, then reset local scale and position, so the instance sits exactly at
            // avatarPlace with unit scale, whatever its spawn position was.
            mashaSkeletonAnimation.gameObject.transform.parent = avatarPlace.transform;
            mashaSkeletonAnimation.gameObject.transform.localScale = new Vector3(1, 1, 1);
            mashaSkeletonAnimation.gameObject.transform.localPosition = new Vector3(0, 0, 0);

        }

        private void FixedUpdate()
        {
            // FixedUpdate is driven by Unity directly, so it checks the play state itself;
            // GameUpdate is called by Gameplay only while playing.
            if ( !Project.Gameplay.IsPlaying ) return; // Игра не запущена - выходим.

            foreach (ManagerBase managers in managersList)
            {
                if(managers.IfActivate() == true)
                    managers.FixedUpdate(gameEngineToken);
            }
        }

        /// <summary>
        /// Rebuilds everything for a new round: old managers and canvases are destroyed first, then
        /// settings, then a fresh manager list.
        /// </summary>
        private void Initilization()
        {
            // The token is created once and reused, so every manager and canvas always receives
            // the same component instance.
            if( gameEngineToken == null)
            {
                gameEngineToken = GetComponent<GameEngineToken>();
                
                if( gameEngineToken == null)
                {
                    gameEngineToken = gameObject.AddComponent<GameEngineToken>();
                }

            }

            if (managersList != null)
            {
                foreach (ManagerBase managers in managersList)
                {
                    managers.Destroy(gameEngineToken);
                }
            }

            if (canvases != null)
            {
                foreach (CanvasBase canvase in canvases)
                {
                    // The Unity bool conversion also skips canvases whose objects were already
                    // destroyed.
                    if (canvase == true)
                        canvase.Destroy(gameEngineToken);
                }
            }

            // Инициализация настроек.
            settings.Initialize();

            // List order matters: Initialize, Start, Update and GetManager all walk it in this
            // order, so BerriesManager is initialized before the managers after it.
            managersList = new List<ManagerBase>()
            {
                new Games.MashaBerries.GameEngine.Managers.BarriesManager.BerriesManager(),
                new Games.MashaBerries.GameEngine.Managers.Jars.JarManager(),
                new Games.MashaBerries.GameEngine.Managers.BearPawsManager.BearPawsManager(),
                new Games.MashaBerries.GameEngine.Managers.GameManager.GameManager(),
                new Games.MashaBerries.GameEngine.Managers.SmokeManager.SmokeManager(),
                new Games.MashaBerries.GameEngine.Managers.TutorialManager.TutorialManager(),
                new Games.MashaBerries.GameEngine.Managers.MusicManager.MusicManager(),
                new Games.MashaBerries.GameEngine.Managers.MashaAnimationManager.MashaAnimationManager()
            };

            // Так как все панели ищем по GameEngine, то панели запущенные в игровом движке должны быть иницализированны раньше.
            // Позже иначе получим что они будут null.

            foreach (CanvasBase canvase in canvases)
            {
                // Only active canvases are initialized; panels on inactive canvases are not found,
                // and GetPanel will not return them.
                if (canvase == true && canvase.GetGameObject().activeSelf == true)
                {
                    canvase.FindPanels(gameEngineToken);
                    canvase.Initialize(gameEngineToken);
                }
            }


            // Для всех действий нужна только инициализация (при необходимости).
            foreach (ManagerBase managers in managersList)
            {
                // Managers are initialized after the canvases because they look panels up through
                // GetPanel during initialization.
                managers.Initialize(gameEngineToken);
            }
        }

        public void GameStart(IGameplayContext context)
        {
            Initilization();

            // Запуск всех действий.
            foreach (ManagerBase managers in managersList)
            {
                managers.Start(gameEngineToken);
            }
        }

        public void GameUpdate(IGameplayContext context)
        {
            foreach (ManagerBase managers in managersList)
            {
                if(managers.IfActivate() == true)
                    managers.Update(gameEngineToken);
            }
        }

        public void GameFinish(IGameplayContext context)
        {
            // GetManager returns null when no manager of that type is in the list, so this relies
            // on GameManager being present.
            GetManager<GameManager>().StopGame();
        }

        public void HandleEvent(GameEvent e)
        {
            if(e.Special == GameEvent.PAUSED)
            {
                GetManager<GameManager>().PauseGame();
            }
            else if(e.Special == GameEvent.RESUME)
            {
                GetManager<GameManager>().ResumeGame();
            }
        }

        /// <summary>
        /// Returns the first manager assignable to T, so a base type matches the earliest subclass
        /// in list order; returns null if none matches or before Initilization has built the list.
        /// </summary>
        public T GetManager<T>() where T : ManagerBase
        {
            foreach (ManagerBase managers in managersList)
            {
                if (managers is T)
                    return ((T)managers);
            }

            return null;
        }

        public T GetSettings<T>() where T : SettingsBase
        {
            return settings.GetSettings<T>();
        }

        public T GetCanvas<T>() where T : CanvasBase
        {
            foreach (CanvasBase canvase in canvases)
            {
                if (canvase is T)
                    return ((T)canvase);
            }

            return null;
        }

        /// <summary>
        /// Searches only canvases that exist and are active, returning the first panel of type T in
        /// canvas order, or null.
        /// </summary>
        public T GetPanel<T>() where T : PanelBase
        {
            foreach (CanvasBase canvase in canvases)
            {
                if (canvase == true && canvase.GetGameObject().activeSelf == true)
                {
                    PanelBase panel = canvase.GetPanel<T>();

                    if (panel != null)
                    {
                        return (T)panel;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The GameObject reference is cached after the first call.
        /// </summary>
        public GameObject GetGameObject()
        {
            if (hashGameObject != null)
                return hashGameObject;

            return hashGameObject = gameObject;
        }

        public SkeletonAnimation GetMashaSkeletonAnimation()
        {
            return mashaSkeletonAnimation;
        }
    }
}
