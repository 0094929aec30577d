using UnityEngine;
using UnityEngine.UI;


namespace Games.MashaHockey
{
    /// <summary>
    /// Group of UI objects.
    /// </summary>
    [System.Serializable]
    public class UIObjects
    {
        /// <summary>
        /// The tooltips are shown in the Unity inspector; the fields are assigned there rather than
        /// in code.
        /// </summary>
        [Tooltip("Текст таймера")]
        public Text timerText;

        [Tooltip("Текст таймера по середине")]
        public Text screenTimerText;

        [Tooltip("Текст очков")]
        public Text scoreText;

        [Tooltip("ТПанель паузы")]
        public GameObject pausePanel;

        [Tooltip("Панель конца игры")]
        public GameObject endGamePanel;

        [Tooltip("Панель обучалки")]
        public GameObject tutorialsPanel;

        [Tooltip("Интерфейс")]
        public GameObject canvasInterface;
    }

    /// <summary>
    /// Group of game objects.
    /// </summary>
    [System.Serializable]
    public class ObjectsGame
    {
        /// <summary>
        /// The puck, bonus and snowball transforms are scene objects set in the inspector and
        /// reached through the settings reference.
        /// </summary>
        [Tooltip("Обычная шайба")]
        public Transform puck;

        [Tooltip("Золотая шайба")]
        public Transform goldPuck;

        [Tooltip("Снежок")]
        public Transform snowBall;

        [Tooltip("Бонус звезда")]
        public Transform starBonus;

        [Tooltip("Бонус часы")]
        public Transform clockBonus;
    }

    /// <summary>
    /// Holds references to settings.
    /// </summary>
    public class Settings : MonoBehaviour
    {
        /// <summary>
        /// Settings of game process.
        /// </summary>
        [Tooltip("Настройки игрового процесса")]
        public GameSettings gameSettings;

        /// <summary>
        /// Setting of puck.
        /// </summary>
        [Tooltip("Настройки шайбы")]
        public PuckSettings puckSettings;

        /// <summary>
        /// Settings of conveyor
        /// </summary>
        [Tooltip("Настройки конвейера")]
        public ConveyorSettings conveyorSettings;

        /// <summary>
        /// UI objects group.
        /// </summary>
        [Tooltip("UI объекты")]
        public UIObjects uiObjects;

        /// <summary>
        /// Game objects group
        /// </summary>
        [Tooltip("Объекты игрового процесса")]
        public ObjectsGame objectsGame;

        /// <summary>
        /// Set referennce to current object script
        /// </summary>
        void Awake()
        {
            // Other scripts read these settings through the static reference, so it is set in
            // Awake to be ready before any Start call reads it.
            ObjectRiferences.settings = this;
        }

        /// <summary>
        /// Getter for puck setting
        /// </summary>
        /// <returns></returns>
        public PuckSettings GetPuckSettings()
        {
            // The getters return the same serialized instances, so changes made through them are
            // seen by every reader.
            return puckSettings;
        }

        /// <summary>
        /// Getter for game settings
        /// </summary>
        /// <returns></returns>
        public GameSettings GetGameSettings()
        {
            return gameSettings;
        }

        /// <summary>
        /// Getter for UI objects group
        /// </summary>
        /// <returns></returns>
        public UIObjects GetUiObjects()
        {
            return uiObjects;
        }

        /// <summary>
        /// Getter for game objects group
        /// </summary>
        /// <returns></returns>
        public ObjectsGame GetObjectGame()
        {
            return objectsGame;
        }
        /// <summary>
        /// Getter for conveyor setting
        /// </summary>
        /// <returns></returns>
        public ConveyorSettings GetConveyorSettings()
        {
            return conveyorSettings;
        }

    }
}
