using UnityEngine;
using Project;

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
			SoundManager sounds = SoundManager.Instance;
		}
		App.Navigate(firstNavigation);
	}
}
