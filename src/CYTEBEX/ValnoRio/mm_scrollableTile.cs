/*
 * Each river tile, on start and whenever it is shuffled, hides its backdrop elements, sometimes
 * shows one at a random x position, and activates only the object whose index matches the
 * difficulty: Easy 0, Normal 1, Hard 2.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
	/**
	 * Класс для создания тайлов на реке, для реализации прокрутки
	 */
	public class mm_scrollableTile : MonoBehaviour
	{
		[SerializeField]
		bool shuffleByProgress;

		[SerializeField]
		GameObject[] objects;

		[SerializeField]
		GameObject[] backdropElements;

		void Awake() {
		}

		/**
		 * Дригание плиток при прокрутке реки
		 */
		void Start() {
			Shuffle();
		}

		public void Shuffle() {
			InstantiateBackdropElements();

			int difIndex;
			if (Project.App.CurrentDifficulty == Project.DifficultyMode.Easy) {
				difIndex = 0;
			} else if (Project.App.CurrentDifficulty == Project.DifficultyMode.Hard) {
				difIndex = 2;
			} else {
				difIndex = 1;
			}

			// Objects past index 2 are always hidden, and if the array is shorter than the
			// difficulty index, no object is active.
			for (int i = 0; i < objects.Length; i++) 
                objects[i].SetActive(i == difIndex);
		}

		void InstantiateBackdropElements() {
			if (backdropElements.Length == 0) return;

			foreach (var backdropElement in backdropElements)
				if (backdropElement.activeSelf)
					backdropElement.SetActive(false);

			// 50% шанс на инстанцирование заднего фона в следующей строке воды
			if (Random.Range(0, 2) == 1) {
				var backdropElem = backdropElements[Random.Range(0, backdropElements.Length)];
				// Only x is randomized, between 0 and 1 local units; y and z keep their current
				// values.
				backdropElem.transform.localPosition = new Vector3(Random.Range(0f, 1f), backdropElem.transform.localPosition.y, backdropElem.transform.localPosition.z);
				backdropElem.SetActive(true);
			}
		}
	}
}
