namespace Project
{
	/// <summary>
	/// External settings.
	/// </summary>
	[System.Serializable]
	public class ExternalSettings
	{
		/// <summary>
		/// Указывает сколько запросов пропустить перед тем, как показать рекламу
		/// </summary>
		[UnityEngine.Tooltip("Указывает сколько запросов пропустить перед тем, как показать рекламу")]
		public int showEveryNthRequest = 1;

		/// <summary>
		/// The current.
		/// </summary>
		public static ExternalSettings current = new ExternalSettings();
	}
}
