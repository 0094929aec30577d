/*
 * Defines Item, an asset whose id is its asset name, and ItemsData, a map from id to count.
 * ItemsData is JSON-serialized by Newtonsoft under "data"; opt-in mode means only that marked
 * field is written.
 */
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace Project
{	
	/// <summary>
	/// Элемент
	/// </summary>
	public class Item : ScriptableObject
	{
		/// <summary>
		/// Название элемента
		/// </summary>
		public string title;
		public string id
		{
			get
			{
				return name;
			}
		}
		
		/// <summary>
		/// Краткое описание
		/// </summary>
		public string description;
	}
	
	/// <summary>
	/// Данные по элементам
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	[Serializable]
	public class ItemsData
	{
		[JsonProperty("data")]
		private Dictionary<string, int> _data = new Dictionary<string, int>();
		
		public void Clear()
		{
			_data.Clear();
		}
		
		public string[] GetNames()
		{
			List<string> list = new List<string>();
			list.AddRange (_data.Keys);
			return list.ToArray();
		}
		
		public void SetValue(string id, int value)
		{
			_data[id] = value;
		}
		
		/// <summary>
		/// Returns 0 for a null or empty id, or for an id that is not present.
		/// </summary>
		public int GetValue(string id)
		{
			int result = 0;
			
			if (!String.IsNullOrEmpty(id) && _data.TryGetValue(id, out result))
			{
				return result;
			}
			
			return 0;
		}
		
		/// <summary>
		/// Adds amount to an id's count, creating the entry if needed, and the count may go
		/// negative: 3 plus -5 stores -2. An amount of zero returns 0 without reading the stored
		/// count.
		/// </summary>
		public int AddValue(string id, int amount)
		{
			if (amount==0) return 0;
			if (String.IsNullOrEmpty(id))
			{
				return 0;
			}
			
			int result = 0;
			_data.TryGetValue(id, out result);
			result += amount;
			_data[id] = result;
			return result;
		}
		
		public int this[string id]
		{
			get
			{
				return GetValue(id);
			}
			set
			{
				SetValue(id, value);
			}
		}
		
		public void AddOther(ItemsData other)
		{
			if (other == null) 
				return;
			
			foreach (string name in other.GetNames())
			{
				AddValue(name, other.GetValue(name));
			}
		}
		
		/// <summary>
		/// Subtracts each of the other data's counts from this one, going through AddValue with the
		/// negated value.
		/// </summary>
		public void RemoveOther(ItemsData other)
		{
			if (other == null) 
				return;
			
			foreach (string name in other.GetNames())
			{
				AddValue(name, -other.GetValue(name));
			}
		}
	}
}
