/*
 * A button that offers a rewarded video. A click plays a sound, then asks PopupController to check
 * the connection with ShowAds as the callback. If no ad can be shown, an analytics event is logged
 * and a no-reward dialog appears. Otherwise the ad service calls OnAdvCompleted, which shows the
 * reward dialog and grants amount units of rewardShopItem only if that dialog closes with Ok.
 */
using System.Collections;
using UnityEngine;
using Project;
using Project.Shop;
using Project.Adv;
using Project.Dialogs;
using Project.Services;
using Project.Buttons;
using Project.Analytics;



/// <summary>
/// Кнопка для просмотра видео
/// </summary>
public class WatchVideoButton : CustomButton, IRewardAdvListener
{
	[SerializeField]
	private Good rewardShopItem;

    [SerializeField]
    private int amount = 2;
	
	string _debugText = "NO REPLY";
	
	protected override void DoOnClick()
	{
		SoundManager.Instance.PlaySound("videoForCandy", false, false, false, 1f);
		
			PopupController.Instance.CheckConnection(PopupController.ConnectionDialogType.WatchVideo,ShowAds);	
	}
	
	private void ShowAds()
	{
		bool result = AdvService.ShowRewardAdv(this);
		if (!result)
		{
			AnalyticsService.LogEvent("no_ads_popup");
			StartCoroutine(ShowNoReward());
		}
	}
	
	/// <summary>
	/// The state flag is not consulted, so the reward dialog appears on every completion callback.
	/// </summary>
	public void OnAdvCompleted(bool state)
	{
		StartCoroutine(Show());
	}
	
	private IEnumerator ShowNoReward()
	{
		DialogInfo info = AdvSettings.current.noRewardDialog;
		DialogContext ctx = new DialogContext();
		yield return StartCoroutine(Dialog.ShowDialog(info, ctx));
	}
	
	private IEnumerator Show()
	{
		DialogInfo info = AdvSettings.current.rewardDialog;
		DialogContext ctx = new DialogContext();
		yield return StartCoroutine(Dialog.ShowDialog(info, ctx));
		if (ctx.ModalResult == ModalResultEnum.Ok)
		{
			StoreService.GiveItem(rewardShopItem.itemId,amount);
		}
	}
}
