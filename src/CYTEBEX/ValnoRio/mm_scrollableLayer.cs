using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace CYTEBEX.ValnoRio
{
	/// <summary>
	/// Every layer registers in a static list and is moved together by UpdateLayers.
	/// </summary>
	public class mm_scrollableLayer : MonoBehaviour
	{
		/**
		 * Режим перемешивания плиток слоя
		 */
		enum ShuffleType
		{
			ByProgress,
			RandomAlways,
			RandomAtStart
		};
		[SerializeField]
		ShuffleType shuffleMode;
		[SerializeField]
		GameObject tileObject;
		[SerializeField]
		int tileCount = 4;
		[SerializeField]
		float screenWidth = 1024;


		/// <summary>
		/// The list is static and outlives scenes; Awake and OnDestroy keep it matched to live
		/// layers.
		/// </summary>
		static List<mm_scrollableLayer> _items = new List<mm_scrollableLayer>();

		static float _globalScrollPos = 0;
		public static float GlobalScrollPos { get { return _globalScrollPos; } }

		public static void UpdateLayers(float newScrollPos) {
			_globalScrollPos = newScrollPos;
			for (int i = 0; i < _items.Count; i++)
				_items[i].UpdateLayerPos();
		}

		float _scrollKoef = 1;
		mm_scrollableTile[] _tiles;
		float _currentPos;
		public float CurrentPos { get { return _currentPos; } }

		void Awake() {
			_items.Add(this);
		}
		void OnDestroy() {
			_items.Remove(this);
			_tiles = null;
		}
		void Start() {
			Init();
		}
		/**
		 * Создает tileCount плиток
		 */
		void Init() {
			// Parallax factor from depth: z 0 gives 1, z 50 gives 0.5, z 100 keeps the layer
			// still.
			_scrollKoef = 1 - transform.position.z / 100;
			_tiles = new mm_scrollableTile[tileCount];
			for (int i = 0; i < tileCount; i++ ) {
				//Создание экземпляра Tile
				var tileInstObj = (GameObject)Instantiate(tileObject);
				var tile = tileInstObj.GetComponent<mm_scrollableTile>();
				
				//Назначение слоя, как родителя в иерархии
				tileInstObj.transform.SetParent(transform, false);
				
				_tiles[i] = tile;
			}
		}

		public void UpdateLayerPos() {
			_currentPos = _globalScrollPos * _scrollKoef;
			for (int i = 0; i < _tiles.Length; i++) {
				var tile = _tiles[i];
				// Positions are in tiles, with tile i offset by i.
				float tilePos = _currentPos + i;
			
				//обрезание координаты в промежутке [0;tileCount)
				var t = Mathf.Floor(tilePos / tileCount);
				// With 4 tiles, -1.3 becomes 2.7.
				tilePos -= t * tileCount;
				
				// отступ при телепортации 2, аукнулся на других Аспктных соотнешениях, быть внимательнее
				var oldPos = tile.transform.localPosition;
				float oldX = oldPos.x;
				// The 2-tile shift puts x in [-2, tileCount-2) screens; with 4 tiles that is -2048
				// to 2048.
				oldPos.x = (tilePos - 2) * screenWidth;
				tile.transform.localPosition = oldPos;
				
				// если позиция тайла изменилась больше, чем на два экрана, произошел телепорт на другой конец реки,
				// данный телепорт скрыт перемешиванием тайла
				if (Mathf.Abs(oldX - oldPos.x) > screenWidth * 2)
					tile.Shuffle();
			}
		}
	}
}
