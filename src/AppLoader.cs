using System.Collections;
using UnityEngine;
using Project;
using Project.Adv;
using Project.Analytics;
using Project.Bonuses.Behaviours;
using Project.Checkers;
using Project.Services;
using Project.Social;
using Project.Sync;

/// <summary>
/// Starts the app once the splash enables it: makes the app object that lives across scenes, with
/// the controller and the services of the first scene (those with data get it from Resources/App/<component>.json), then goes to the first scene.
/// </summary>
public class AppLoader : MonoBehaviour
{
	public NavigationInfo firstNavigation;

	private IEnumerator Start()
	{
		if (App.Controller == null)
		{
			GameObject app = new GameObject("App");
			app.tag = Tags.app;
			DontDestroyOnLoad(app);
			// The analytics service registers in its Start, so it starts before the controller logs the run.
			app.AddComponent<NerdFlurryAnalyticsService>();
			yield return null;
			app.AddComponent<AppController>().Init(firstNavigation);
			app.AddComponent<SoomlaStoreService>();
			app.AddComponent<SocialConnector>();
			app.AddComponent<LeaderboardSync>();
			app.AddComponent<PlayerProgressSync>();
			app.AddComponent<CyteBexSoundEvents>();
			app.AddComponent<AdvController>();
			app.AddComponent<SocialInitializer>();
			app.AddComponent<SocialController>();
			GameObject services = new GameObject("Services");
			services.SetActive(false);
			services.transform.parent = app.transform;
			JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("App/BonusChecker").text, services.AddComponent<BonusChecker>());
			JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("App/OnesignalServiceListener").text, services.AddComponent<OnesignalServiceListener>());
			JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("App/OnesignalService").text, services.AddComponent<OnesignalService>());
			JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("App/GameOpenChecker").text, services.AddComponent<GameOpenChecker>());
			services.AddComponent<AdvSwitcher>().Services = new MonoBehaviour[] { services.AddComponent<AppodealAdsAdvService>() };
			services.SetActive(true);
		}
		App.Navigate(firstNavigation);
	}
}
