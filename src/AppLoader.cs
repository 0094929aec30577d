using System.Collections;
using UnityEngine;
using Project;
using Project.Adv;
using Project.Analytics;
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

	private IEnumerator Start()
	{
		if (App.Controller == null)
		{
			GameObject app = new GameObject("App");
			app.tag = Tags.app;
			DontDestroyOnLoad(app);
			// The analytics service registers in its Start, so it starts before the controller logs the run.
			app.AddComponent<NerdFlurryAnalyticsService>();
			if (firstNavigation == null) yield return null;
			app.AddComponent<AppController>().Init(firstNavigation);
			app.AddComponent<SoomlaStoreService>();
			app.AddComponent<SocialConnector>();
			app.AddComponent<LeaderboardSync>();
			app.AddComponent<PlayerProgressSync>();
			app.AddComponent<AdvController>();
			app.AddComponent<SocialInitializer>();
			app.AddComponent<SocialController>();
			GameObject adv = new GameObject("Adv");
			adv.SetActive(false);
			adv.transform.parent = app.transform;
			adv.AddComponent<AdvSwitcher>().Services = new MonoBehaviour[] { adv.AddComponent<AppodealAdsAdvService>() };
			adv.SetActive(true);
			SoundManager sounds = SoundManager.Instance;
		}
		App.Navigate(firstNavigation);
	}
}
