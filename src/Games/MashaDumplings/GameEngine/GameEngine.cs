using System;
using Project;
using Project.Examples;
using Games.MashaDumplings.GameEngine.Managers;
using Games.MashaDumplings.GameEngine.Managers.GameManager;
using Games.MashaDumplings.GameEngine.Managers.TimerManager;
using Games.MashaDumplings.Managers.Settings;
using Games.MashaDumplings.UI;
using Project.Events;
using UnityEngine;
using System.Collections.Generic;
using CYTEBEX.QuaneVex.Dumplings;
using Games.MashaDumplings.GameEngine.Managers.TutorialManager;

namespace Games.MashaDumplings.GameEngine
{
	/// <summary>
	/// Интегратор и интерпретатор игры.
	/// </summary>
	public class GameEngine : MonoBehaviour, IEventListener<GameEvent>, IGameplayElement {
		[Header("Canvases:")]
		[SerializeField]
		private CanvasBase[] canvases;

		[Header ("Settings:")]
		[SerializeField]
		private SettingsBase[] settings;

		[Header ("Others:")]
		/// <summary>
		/// Главная камера игры для рабочего пространства UI.
		/// </summary>
		public Camera mainCanvasCamera;
		/// <summary>
		/// Основной интерфейс игры.
		/// </summary>
		public CanvasInterface canvasInterface;
        /// <summary>
        /// Контейнер для отображения аватарки игрока.
        /// </summary>
        public Transform avatarPlace;

        /// <summary>
        /// Анимация моба Леди Маша с тупыми вареками (для легкого уровня).
        /// </summary>
        public GameObject mashaSkeletonAnimationEasy;

        /// <summary>
        /// Анимация моба Леди Маша с нормальными вареками (для обычного уровня).
        /// </summary>
        public GameObject mashaSkeletonAnimationNormal;

        /// <summary>
        /// Анимация моба Леди Маша с острыми вареками (для тяжёлого уровня).
        /// </summary>
        public GameObject mashaSkeletonAnimationHard;

        /// <summary>
        /// Анимация моба Леди Маша.
        /// </summary>
        private SkeletonAnimation mashaSkeletonAnimation;

		/// <summary>
		/// Режиь игры (1 - обучение, 2 - основная).
		/// </summary>
		[Header("Режим игры:")]
		public int gameMode;

		/// <summary>
		/// Значения режима игры (gameMode).
		/// </summary>
		public enum GameMode
		{
			Tutorial = 1,
			Gameplay = 2
		}

		/// <summary>
		/// Хешированная ссылка на объект игрового движка.
		/// </summary>
		private GameObject hashGameObject;
		/// <summary>
		/// Список менеджеров заполяющих параметры игрового движка.
		/// </summary>
		private List<ManagerBase> managersList;
		/// <summary>
		/// Ссылка на экземпляр себя.
		/// </summary>
		private static GameEngine instance;

        /// <summary>
        /// Уникальный токен для быстрой валидации работоспособности инкапсулированных классов.
        /// </summary>
        private GameEngineToken gameEngineToken;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public GameEngine () {
            // Set from the constructor, so the last constructed engine wins, including instances
            // Unity creates outside play.
            GameEngine.instance = this;
        }

        /// <summary>
        /// Возвращает ссылку на текущий игровой движок.
        /// </summary>
        /// <returns>Ссылка на экземпляр игрового движка</returns>
        public static GameEngine GetInstance()
        {
            return GameEngine.instance;
        }

        /// <summary>
        /// Вызывается при активации объекта.
        /// </summary>
        void OnEnable () {
			// Registers with Gameplay so GameStart, GameUpdate and GameFinish reach this engine.
			Gameplay.AddElement(this);
			Notification<GameEvent>.AddListener(this);
		}

        /// <summary>
        /// Вызывается при деактивации объекта.
        /// </summary>
        void OnDisable () {
			Gameplay.RemoveElement(this);
			Notification<GameEvent>.RemoveListener(this);
		}

        /// <summary>
        /// Инициализация содержимого после первичной сборки объекта.
        /// </summary>
        void Awake () {
			// Запускает контроллер геймплея.
			if (Gameplay.Context == null){
				// Falls back to a test context when no context was supplied.
				Gameplay.Init (new TestContext());
			} 
			Gameplay.Run();

            // An unlisted difficulty leaves mashaSkeletonAnimation null and the lines below throw.
            switch (Project.App.CurrentDifficulty) {
                case Project.DifficultyMode.Easy:
	                // Created at the world origin, then reparented and reset so it sits exactly on
	                // avatarPlace with unit scale.
	                mashaSkeletonAnimation = (Instantiate(mashaSkeletonAnimationEasy, Vector3.zero, avatarPlace.rotation) as GameObject).GetComponent<SkeletonAnimation>();
	                break;
	            case Project.DifficultyMode.Normal:
	                mashaSkeletonAnimation = (Instantiate(mashaSkeletonAnimationNormal, Vector3.zero, avatarPlace.rotation) as GameObject).GetComponent<SkeletonAnimation>();
	                break;
	            case Project.DifficultyMode.Hard:
		            mashaSkeletonAnimation = (Instantiate(mashaSkeletonAnimationHard, Vector3.zero, avatarPlace.rotation) as GameObject).GetComponent<SkeletonAnimation>();
	                break;            
	        }
	        mashaSkeletonAnimation.transform.parent = avatarPlace.transform;
	        mashaSkeletonAnimation.transform.localScale = new Vector3(1,1,1);
	        mashaSkeletonAnimation.transform.localPosition = new Vector3(0,0,0);

		}

        /// <summary>
        /// Цикл обработки программной логики при фиксированной частоте кадров (всегда один и тот же).
        /// </summary>
        void FixedUpdate () {
            // Skips all managers while paused or finished; GameUpdate has no such check of its
            // own.
            if (Gameplay.Paused || Gameplay.Finished) {
                return;
            }

			// Throws if FixedUpdate runs before GameStart, because managersList is only built in
			// Initilization.
			foreach (ManagerBase item in this.managersList) {
				if (item.IfActivate()) {
					item.FixedUpdate (this.gameEngineToken);
				}
			}
		}

		/// <summary>
		/// Инициализация нужных ссылок и загрузка основных параметров.
		/// </summary>
		private void Initilization () {
			if (this.gameEngineToken == null) {
				// Reuses an existing token component so a repeat start keeps the same token.
				GameEngineToken existingToken = this.GetComponent<GameEngineToken> ();
				this.gameEngineToken = existingToken != null ? existingToken : this.gameObject.AddComponent<GameEngineToken> ();
			}

			/// Уничтожаем старые загрузки и скрываем 'Canvas' элемент и дочки.
			if (this.managersList != null) {
				// A repeat start tears down the previous managers and canvases before building new
				// ones.
				foreach (ManagerBase item in this.managersList) {
					item.Destroy (this.gameEngineToken);
				}
			}

			if (this.canvases != null) {
				foreach (CanvasBase item in this.canvases) {
					if (item) {
						item.Destroy (this.gameEngineToken);
					}
				}
			}
            
			/// Инициализируем объекты установок.
			foreach (SettingsBase item in settings) {
				item.Initialize(this.gameEngineToken);
			}

			/// Инициализируем объекты холструса
			foreach (CanvasBase item in canvases) {
				// Only canvases active at start get their panels found, so GetPanel on an inactive
				// canvas later finds nothing.
				if (item && item.GetGameObject().activeSelf) {
					item.FindPanels(gameEngineToken);
					item.Initialize(gameEngineToken);
				}
			}

			/// Собираем менеджеры.
			this.managersList = new List<ManagerBase> () {
				new Games.MashaDumplings.GameEngine.Managers.DumplingsManager.DumplingsManager(),
				new Games.MashaDumplings.GameEngine.Managers.GameManager.GameManager(),
				new Games.MashaDumplings.GameEngine.Managers.TimerManager.TimerManager(),
				new Games.MashaDumplings.Managers.CollectableObjectsManager.CollectableObjectsManager(),
				new Games.MashaDumplings.GameEngine.Managers.TutorialManager.TutorialManager(),
                new Games.MashaDumplings.GameEngine.Managers.MashaAnimationManager.MashaAnimationManager(),
			};

			/// Инициализируем объекты менеджеров.
			foreach (ManagerBase item in this.managersList) {
				// Runs before any Start, so all managers are built and linked before play begins.
				item.Initialize (this.gameEngineToken);
			}
		}

        /// <summary>
        /// Автоматически вызывается при запуске игры.
        /// </summary>
        /// <param name="context"> Контекст игры с определенными параметрами</param>
        public void GameStart (IGameplayContext context) {
			// Start is called on every manager, even ones deactivated before.
			this.Initilization ();
			foreach (ManagerBase item in this.managersList) {
				item.Start (this.gameEngineToken);
			}
		}

        /// <summary>
        /// Обработка логических алгоритмов обновляемых в рамках кадра (обработка взаимодействия с пользовательским устройством).
        /// </summary>
        /// <param name="context"> Контекст игры с определенными параметрами</param>
        public void GameUpdate (IGameplayContext context) {
            foreach (ManagerBase item in this.managersList) {
				if (item.IfActivate()) {
					item.Update (this.gameEngineToken);
				}
			}
        }

        /// <summary>
        /// Автоматически вызывается при завершении энергии согласно максимальному таймингу.
        /// </summary>
        /// <param name="context"> Контекст игры с определенными параметрами</param>
        public void GameFinish (IGameplayContext context) {
			// The managers are left in place; only the game manager is told to stop.
			this.GetManager<Games.MashaDumplings.GameEngine.Managers.GameManager.GameManager>().StopGame();
		}

		/// <summary>
		/// Принимает уведомления от внутреигровых событий.
		/// Интерпретация предупреждения производится непосредственно здесь.
		/// </summary>
		/// <param name="e"> Контекст события</param>
		public void HandleEvent (GameEvent e) {
			if(e.Special == GameEvent.PAUSED) {
				/// При получении этого уведомления останавливаем игровой процесс.
				this.GetManager<Games.MashaDumplings.GameEngine.Managers.GameManager.GameManager>().PauseGame();
				/// Показываем панель паузы.
				if (this.GetPanel<PanelPause>() != null) {
					// The panel is looked up twice; it is found only on an active canvas.
					this.GetPanel<PanelPause>().Activate(true);
				}
			}
            else if (e.Special == GameEvent.RESUME) {
                /// При получении этого уведомления возобновляем игровой процесс.
                this.GetManager<Games.MashaDumplings.GameEngine.Managers.GameManager.GameManager>().ResumeGame();
            }
		}

		/// <summary>
		/// Возвращает менеджер с заданными типом.
		/// </summary>
		/// <returns> Менеджер</returns>
		/// <typeparam name="T"> Определяет тип</typeparam>
		public T GetManager<T>() where T : ManagerBase {
			// Returns the first manager of type T or a subclass, or null; throws if called before
			// GameStart.
			foreach(ManagerBase item in this.managersList) {
				if(item is T) {
					return (T)item;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Возвращает установку с заданными типом.
		/// </summary>
		/// <returns> Установка</returns>
		/// <typeparam name="T"> Определяет тип</typeparam>
		public T GetSettings<T>() where T : SettingsBase {
			/// Возвращаем установки с заданным типом.
			foreach (SettingsBase item in settings) {
				if (item is T) {
					return (T)item;
				}
			}
			return default (T);
		}

		/// <summary>
		/// Возвращает холст с заданным типом.
		/// </summary>
		/// <returns> Холст</returns>
		/// <typeparam name="T"> Определяет тип</typeparam>
		public T GetCanvas<T>() where T : CanvasBase {
			/// Возвращаем холст с заданным типом.
			foreach (CanvasBase item in canvases) {
				if (item is T) {
					return (T)item;
				}
			}
			return default (T);
		}

        /// <summary>
        /// Возвращает панель с заданными типом.
        /// </summary>
        /// <returns> Панель</returns>
        /// <typeparam name="T"> Определяет тип</typeparam>
        public T GetPanel<T>() where T : PanelBase {
            // Производим поиск по всем активным панелям всех активных страниц. 
            foreach (CanvasBase itemCanvases in this.canvases) {
				if (itemCanvases && itemCanvases.GetGameObject ().activeSelf) {
					// Stops at the first active canvas holding a panel of type T.
					PanelBase panel = (PanelBase) itemCanvases.GetPanel<T> ();
					if (panel != null) {
						return (T) panel;
					}
				}
			}
			return default (T);
		}

        /// <summary>
        /// Возвращает ссылку на игровой объект игрового движка.
        /// </summary>
        /// <returns>Ссылка на игровой объект</returns>
        public GameObject GetGameObject () {
			// Caches on first use; the check is a plain reference test.
			return this.hashGameObject ?? (this.hashGameObject = this.gameObject);
		}

		public SkeletonAnimation GetMashaSkeletonAnimation()
        {
            return mashaSkeletonAnimation;
        }

        /// <summary>
        /// Возвращает режим запуска игры.
        /// </summary>
        /// <returns>1 - обучение, 2 - основная часть</returns>
        public int GetGameMode() {
            // 1 for the tutorial, 2 for the main game, as the field's own comment says.
            return gameMode;
        }
    }
}
