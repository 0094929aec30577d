/*
 * Describes one achievement as a ScriptableObject. Its id is the asset name, and its picture is a
 * Texture loaded from Resources under Achievements/ by that same name. FormatText fills
 * placeholders in a template string.
 */
using System;
using UnityEngine;

namespace Project
{
	public class Achievement : ScriptableObject 
	{
		private const string DEFAULT_PATH = "Achievements/";
		
		[Header("Основное")]
		[Tooltip("Название")]
		public string title;
		[Tooltip("Полное описание достижения")]
		[Multiline]
		public string description;
		[Tooltip("Игра, в которой нужно получить достижение")]
		public Game game;

		[Header("Параметры (устаревшие)")]
		[Tooltip("Time in game")]
		[SerializeField]
		public float actualTime;
		
		[Tooltip("Item you should collect")]
		[SerializeField]
		public Item item;
		
		[Tooltip("Amount of item")]
		[SerializeField]
		public int itemAmount;
		
		[Tooltip("Score required to reach")]
		[SerializeField]
		public int scoreAmount;

		public string id 
		{
			get { return name; }
		}
		
		public Texture GetPicture() 
		{
			return Resources.Load(DEFAULT_PATH + name, typeof(Texture)) as Texture;
		}

		public string FormatText(string text)
		{
			// The placeholders {desc}, {title} and {game.title} are replaced in that order. With
			// no game set, {game.title} is left in the text as written.
			text = text.Replace("{desc}", description);
			text = text.Replace("{title}", title);
			
			if (game != null)
			{
				text = text.Replace("{game.title}", game.title);
			}
			
			return text;
		}
	}
}
