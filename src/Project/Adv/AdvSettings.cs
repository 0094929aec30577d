/*
 * Holds the ad configuration asset: goods that turn ads off, reward dialogs, and the scene-name
 * lists that drive AdvController. A lazily loaded shared instance is exposed through current.
 */
using Project.Dialogs;
using UnityEngine;

namespace Project.Adv
{
	/// <summary>
	/// Описание настроек для рекламы
	/// Например, настройки после каких сцен и игра должна происходить кеширование и показ рекламных объектов
	/// а так же окно залогинивания, попап при просмотре рекламы и тд.
	/// </summary>
	public class AdvSettings : ScriptableObject
	{
		[Header("Common")]
		[Tooltip("Товар, наличие которого отключает рекламу")]
		public Good noAdvGood;
		[Tooltip("Товар, наличие которого отключает reward-рекламу")]
		public Good noRewardAdvGood;
		[Tooltip("Попап для получения награды за просмотр")]
		public DialogInfo rewardDialog;
		[Tooltip("Попап в случае отсутсвия рекламы")]
		public DialogInfo noRewardDialog;
		[Tooltip("Указывает сколько запросов пропустить перед тем, как показать рекламу")]
		public int showEveryNthRequest = 1;
		[Tooltip("Игры, после которых не должна отображаться реклама")]
		public Game[] ignoreAdsOnEasyModeGames;

		[Tooltip("Сцены, после которых должна отображаться реклама")]
		public string[] showAfterScenes;
		[Tooltip("Сцены, во время которых отображать баннер")]
		public string[] showBannerScenes;

		[Tooltip("Сцены, после старта которых должна подгружаться Reward-реклама")]
		public string[] loadRewardScenes;
		
		[Tooltip("Сцены, после старта которых должна подгружаться Offerwall-реклама")]
		public string[] loadOfferwallScenes;
		
		private static AdvSettings _current = null;

		/// <summary>
		/// Loads the asset named AdvSettings from Resources on first use and caches it. If no such
		/// asset exists, an empty in-memory instance is created, so callers always get a non-null
		/// object, though its lists and goods may be unset.
		/// </summary>
		public static AdvSettings current
		{
			get
			{
				// Unity's null check is also true for a destroyed instance, so in that case the
				// asset is loaded again.
				if (_current == null)
				{
					_current = Resources.Load<AdvSettings>("AdvSettings");
				}
				
				if (_current == null)
				{
					_current = ScriptableObject.CreateInstance<AdvSettings>();
				}
				
				return _current;
			}
		}
	}
}
