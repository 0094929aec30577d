using UnityEngine;


namespace Project
{
	public class Good : ScriptableObject
	{
		private const string DEFAULT_PATH = "Goods/";

		/// <summary>
		/// Название 
		/// </summary>
		[Tooltip("Название")]
		public string title;

		/// <summary>
		/// Полное описание
		/// </summary>
		[Tooltip("Полное описание достижения")]
		[Multiline(5)]
		public string description;

		/// <summary>
		/// Пожизненное использованиею
		/// </summary>
		[Tooltip("Пожизненное использованиею")]
		public bool lifetime;

		/// <summary>
		/// Товар который дает неограниченное кол-во использований данного товара
		/// </summary>
		[Tooltip("Товар который дает неограниченное кол-во использований данного товара")]
		public Good unlimitGood;


		[Header("Pack")]
		/// <summary>
		/// Из каких элементов состоит
		/// </summary>
		[Tooltip("Из каких элементов состоит")]
		public Good packOf;

		/// <summary>
		/// Кол-во элеентов в пакете
		/// </summary>
		[Tooltip("Кол-во элеентов в пакете")]
		public int packAmount;

	    /// <summary>
	    /// Виртуальная цена 
	    /// </summary>
		[Tooltip("Виртуальная цена")]
		public int virtualPrice = 1;
	    
		/// <summary>
		/// The id is the asset name, so renaming the asset changes the id that balances and events
		/// use.
		/// </summary>
		public string itemId
		{
			get
			{
				return name;
			}
		}
		
		/// <summary>
		/// Возвращает картинку приза. Если такой не существует - возвращает картинку содержашего пака.
		/// </summary>
		/// <returns>The picture.</returns>
		public Texture GetPicture()
		{
			// Looks for "Goods/" plus the asset name under Resources. If nothing is there, it
			// falls back to the picture of the good it packs.
			Texture texture = Resources.Load(DEFAULT_PATH+this.name, typeof(Texture)) as Texture;
			if (texture == null && packOf != null)
			{
				texture = packOf.GetPicture();
			}
			return texture;
		}

		public bool IsPack()
		{
			// Only one level of packing counts: a pack whose packOf is itself a pack is not a
			// pack.
			return this.packAmount > 0
				&& this.packOf != null
				&& !this.packOf.IsPack();
		}
	}
}
