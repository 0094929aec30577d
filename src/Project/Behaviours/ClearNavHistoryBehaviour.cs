using UnityEngine;

namespace Project.Behaviours
{
	//Старт сцен, в которые можно попасть только по кнопкам в меню, например Статистика
	public class ClearNavHistoryBehaviour : MonoBehaviour {

		/// <summary>
		/// Resets navigation history, so going back cannot return past this scene.
		/// </summary>
		void Start () {
			App.NavigationHistoryClear();
		}
	}
}
