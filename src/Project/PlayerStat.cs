/*
 * Holds a score, a play duration and item data, serialized to JSON only through the named opt-in
 * properties. Include and Exclude add or subtract another stat's values, so a running total can
 * absorb or drop other stat records.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace Project
{
	[JsonObject(MemberSerialization.OptIn)]
	public class PlayerStat
	{
		[JsonProperty("duration")]
		float _duration = 0f;

		[JsonProperty("score")]
		int _score = 0;

		[JsonProperty("items")]
		ItemsData _items = new ItemsData();

		public float Duration
		{
			get
			{
				return _duration;
			}
		}
		public int Score
		{
			get
			{
				return _score;
			}
		}
		public ItemsData Items
		{
			get
			{
				return _items;
			}
		}

		public void Reset()
		{
			_score = 0;
			_duration = 0f;
            _items.Clear();
		}

		public void Include(PlayerStat other)
		{
			_score += other.Score;
			_duration += other.Duration;
			_items.AddOther(other.Items);
		}

		public void Exclude(PlayerStat other)
		{
			_score -= other.Score;
			_duration -= other.Duration;
			_items.RemoveOther(other.Items);
		}
	}
}
