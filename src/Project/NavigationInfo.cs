using UnityEngine;

namespace Project
{
	/// <summary>
	/// Scene transition settings kept as an asset and passed to App.Navigate. Flags that default to
	/// true allow the move unless cleared.
	/// </summary>
	public class NavigationInfo : ScriptableObject
	{
		/// <summary>
		/// Название сцены
		/// </summary>
		[Tooltip("Название сцены")]
		public string sceneName;

		/// <summary>
		/// Название сцены загрузчика
		/// </summary>
		[Tooltip("Название сцены загрузчика")]
		public string loaderSceneName;

		/// <summary>
		/// Требуется ли родительское разрешение на переход 
		/// </summary>
		[Tooltip("Требуется ли родительское разрешение на переход")]
		public bool parentalPermissionRequired;

		/// <summary>
		/// Выйти из приложения если на данной сцене нажали Back
		/// </summary>
		[Tooltip("Выйти из приложения если на данной сцене нажали Back")]
		public bool quitIfNavigateBack;

		/// <summary>
		/// Возможность перехода 
		/// </summary>
		[Tooltip("Возможность перехода")]
		public bool active = true;

		/// <summary>
		/// Доступен ли возврат на данную сцену
		/// </summary>
		[Tooltip("Доступен ли возврат на данную сцену")]
		public bool backNavigationAllowed = true;
	}
}
