using UnityEngine;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Менежер ID 
	/// </summary>
	public class IdManager <T> where T : class
	{
		/// <summary>
		/// Ids start at 1 and only grow. They are not reused after removal, nor after Clear.
		/// </summary>
		private int _lastId = 0;
		private Dictionary<int, T> _idToObj = new Dictionary<int, T>();
		private Dictionary<T, int> _objToId = new Dictionary<T, int>();

		/// <summary>
		/// Получить ID объекта
		/// </summary>
		public int GetId (T obj)
		{
			int result = 0;

			// The same object always gets the same id. A null object throws from the Dictionary.
			if (!_objToId.TryGetValue(obj, out result))
			{
				_lastId ++;
				result = _lastId; 
				_objToId.Add(obj, result);
				_idToObj.Add(result, obj);
			}

			return result;
		}

		/// <summary>
		/// Получить объект по ID 
		/// </summary>
		public T GetObject (int id)
		{
			// Unknown ids give null.
			T result = null;
			_idToObj.TryGetValue(id, out result);
			return result;
		}

		/// <summary>
		/// Получить все объекты
		/// </summary>
		public T[] GetAllObjects()
		{
			T[] array = new T[_objToId.Keys.Count];
			_objToId.Keys.CopyTo(array, 0);
			return array;
		}

		/// <summary>
		/// Получить все ID 
		/// </summary>
		public int[] GetAllIds()
		{
			int[] array = new int[_idToObj.Keys.Count];
			_idToObj.Keys.CopyTo(array, 0);
			return array;
		}
		
		/// <summary>
		/// Удалить ID
		/// </summary>
		public void RemoveId(int id)
		{
			// Both maps are updated together so they stay mirror images of each other.
			if (_idToObj.ContainsKey(id))
			{
				T obj = _idToObj[id];
				_idToObj.Remove(id);
				_objToId.Remove(obj);
			}
		}
		
		/// <summary>
		/// Удалить объекта
		/// </summary>
		public void RemoveObject(T obj)
		{
			if (_objToId.ContainsKey(obj))
			{
				int id = _objToId[obj];
				_idToObj.Remove(id);
				_objToId.Remove(obj);
			}
		}

		/// <summary>
		/// Очистка 
		/// </summary>
		public void Clear()
		{
			_idToObj.Clear();
			_objToId.Clear();
		}
	}
}
