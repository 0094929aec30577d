/*
 * Checks connectivity before an online action. If the player owns the no-ads good, the action runs
 * at once. Otherwise a coroutine probes two URLs while a waiting UI is shown, then runs the
 * success callback or shows the dialog chosen by the request type.
 */
using UnityEngine;
using System.Collections;
using Project;

public class PopupController : MonoBehaviour {
	public static PopupController Instance;

	public Project.Dialogs.DialogInfo[] DialogInfos;

	public static bool Connect = false; // является ли попап пробным запросом на соединение

	public Project.Dialogs.DialogInfo info;
	public GameObject waitingUI;

	public Game[] gamesToIgnore;

	private float _timer;

	public void Awake()
	{
		Instance = this;
	}

	public void Start()
	{
	}

	void OnApplicationFocus(bool focused) {
	}

	public void Update()
	{
	}

	public void CheckConnection(ConnectionDialogType type, System.Action OnSuccess)
	{
		// если есть товар, совершать покупки без рекламы
		if (Project.Services.StoreService.HasItem(Project.Adv.AdvSettings.current.noAdvGood.itemId))
		{	
			OnSuccess();
			return;
		}
		
		// The enum value indexes DialogInfos, so the array order must match ConnectionDialogType.
		// The chosen dialog is kept in info so that ShowDialog can use it on failure.
		info = DialogInfos [(int)type];

		StartCoroutine(CheckInternet2(OnSuccess, ShowDialog, "http://www.google.com","http://www.vk.com"));
	}

	public void ShowDialog(){
		StartCoroutine(Project.Dialogs.Dialog.ShowDialog (info));
	}

	public void CheckConnectionForGame(ConnectionDialogType type, Game game, System.Action OnSuccess)
	{
		OnSuccess();
	}

	public enum ConnectionDialogType
	{
		Shop,
		WatchVideo,
		GameResult,
		SocianNet
	}

	/// <summary>
	/// The first URL gets up to 25 seconds. If it errors or times out, the second gets up to 10
	/// seconds. Success on either one counts as connected.
	/// </summary>
	public IEnumerator CheckInternet2(System.Action OnSuccess, System.Action OnFail, string testUrl, string testUrl2)
	{
		WWW checkInternet = new WWW(testUrl);
		
		float Timeout = 25.0f;
		
		float dialogTimeout = 23.0f;
		
		bool dialogIsActive = false;
		
		bool connected = false;
		
		while (Timeout > 0f && string.IsNullOrEmpty (checkInternet.error) && !checkInternet.isDone) {
			Timeout -= Time.deltaTime;

			// Timeout starts at 25 and the threshold is 23, so the waiting UI appears only after
			// about two seconds without an answer and quick checks never show it.
			if (!dialogIsActive && Timeout < dialogTimeout) {
				dialogIsActive = true;
				UIHelper.Activate (waitingUI, true);
			}
			
			yield return null;
		}
		
		if (Timeout > 0f && string.IsNullOrEmpty (checkInternet.error) && checkInternet.isDone) {
			// first site is connected
			connected = true;
		}else{
			WWW checkInternet2 = new WWW(testUrl2);

			Timeout = 10.0f;
			
			while (Timeout > 0f && string.IsNullOrEmpty (checkInternet2.error) && !checkInternet2.isDone) {
				Timeout -= Time.deltaTime;
				
				yield return null;
			}
			
			if (Timeout > 0f && string.IsNullOrEmpty (checkInternet2.error) && checkInternet2.isDone) {
				// second site is connected
				connected = true;
			}
		}
		
		// The waiting UI is hidden on both outcomes, whether or not it was ever activated.
		UIHelper.Activate (waitingUI, false);
		
		if (connected) {
			if (OnSuccess != null)
				OnSuccess ();
		} else {
			if (OnFail != null)
				OnFail ();
		}
	}
}
