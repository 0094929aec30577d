using UnityEngine;
using Project;
using Project.Checkers;
using Project.Controllers;
using Project.Parental;
using Project.Services;
using Project.Social;
using Project.Sync;

/// <summary>
/// Starts the app once the splash enables it: makes the app object that lives across scenes, with
/// the controller and the services of the first scene, then goes to the first scene.
/// </summary>
public class AppLoader : MonoBehaviour
{
	public NavigationInfo firstNavigation;

	private void Start()
	{
		if (App.Controller == null)
		{
			GameObject app = new GameObject("App");
			app.tag = Tags.app;
			DontDestroyOnLoad(app);
			app.AddComponent<AppController>().Init(firstNavigation);
			app.AddComponent<SoomlaStoreService>();
			app.AddComponent<SocialConnector>();
			app.AddComponent<LeaderboardSync>();
			app.AddComponent<PlayerProgressSync>();
			SoundManager sounds = SoundManager.Instance;
			GameOpenChecker openChecker = app.AddComponent<GameOpenChecker>();
			openChecker.starsGood = Resources.Load<Good>("Goods/star");
			openChecker.unlimitedGood = Resources.Load<Good>("Goods/full_version");
			app.AddComponent<MathGateGoal>();
			app.AddComponent<ParentalGate>();
			app.AddComponent<LocalizationController>();
		}
		App.Navigate(firstNavigation);
	}
}
