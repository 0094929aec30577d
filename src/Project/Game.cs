using UnityEngine;
using Project;
using Project.GameSettings;

namespace Project
{
	/// <summary>
	/// Игра Это базовый объект для игр
	/// </summary>
	public class Game : ScriptableObject
	{
        const string DEFAULT_PATH = "Games/";

        #region Основные
        /// <summary>
        /// Id игры
        /// </summary>
        public string id
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Сцена, содержащая игру
        /// </summary>
        
		[Header("Основное")] 
		[Tooltip("Сцена, содержащая игру")]
		public string sceneName;

        /// <summary>
        /// Имя доски рекордов для Android
        /// </summary>
        [SerializeField]
        [Tooltip("Имя доски рекордов для Android")]
		private string leaderBoardNameAndroid;

        /// <summary>
        /// Имя доски рекордов для iOS
        /// </summary>
        [SerializeField]
        [Tooltip("Имя доски рекордов для iOS")]
        private string leaderBoardNameIOS;

        /// <summary>
        /// Название
        /// </summary>
        [Tooltip("Название")]
        new public string title;

        /// <summary>
        /// Описание игры
        /// </summary>
        [Multiline]
        [Tooltip("Описание игры")]
        public string description;

		public GameDifficultySettingsBase specificSettings;
        /// <summary>
        /// Возвращает имя лидерборда для платформы
        /// </summary>
        public string leaderBoardName
        {
            get 
            {
                return leaderBoardNameAndroid;
            }
        }
        #endregion

        #region Условия
        /// <summary>
        /// Коэффициенты сложности игры
        /// </summary>
		[Space(20)]
		[Header("Условия")]
		[Tooltip("Коэффициенты сложности игры")]
		public DifficultySettings difficulty = new DifficultySettings();

		public GameParametersBase GetSpecificParams()
		{
			return specificSettings.GetCurrentSettings();
		}

		public T GetSpecificParams<T>() where T : GameParametersBase
		{
			return (T)GetSpecificParams();
		}
        /// <summary>
        /// Возвращает лимит времени для текущей сложности
        /// </summary>
        /// <returns></returns>
        public float GetCurrentTimeLimit()
        {
            return difficulty.GetParameters(App.CurrentDifficulty).timeLimit;
        }

        /// <summary>
        /// Возвращает параметры очков для текущей сложности
        /// </summary>
        /// <returns></returns>
        public DifficultyParameters GetCurrentDiffucultyParameters()
        {
            return difficulty.GetParameters(App.CurrentDifficulty);
        }
        #endregion

        /// <summary>
        /// Возвращает картинку для игры
        /// </summary>
        /// <returns></returns>
        public Texture GetPicture()
        {
            var texture = Resources.Load(DEFAULT_PATH + this.name + "_img", typeof(Texture)) as Texture;
            if (texture == null)
            {
                texture = Resources.Load(DEFAULT_PATH + "unknown_img", typeof(Texture)) as Texture;
            }
            return texture;
        }

        /// <summary>
        /// Возвращает игру по Id игры
        /// </summary>
        /// <param name="gameId"></param>
        /// <returns></returns>
		public static Game LoadByGameId(string gameId)
		{
			return Resources.Load<Game>(DEFAULT_PATH + gameId);
		}

	}
}
