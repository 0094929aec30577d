// The start of the program: builds the splash scene's boot object, as the Unity player would load it
// (a SplashScreenController with short delays and its disabled AppLoader), then runs the frame loop
// until Application.Quit() or the number of seconds given as the first argument (10 by default).
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Project;

static class Program
{
	static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static int Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
		const float frame = 1f / 30f;

		GameObject boot = new GameObject("Splash");
		boot.SetActive(false);
		GameObject background = new GameObject("Background");
		background.transform.SetParent(boot.transform);
		boot.AddComponent<Project.Controllers.LocalizationController>();
		AppLoader loader = boot.AddComponent<AppLoader>();
		loader.enabled = false;
		loader.firstNavigation = Resources.Load<NavigationInfo>("Navigation/Start");
		SplashScreenController splash = boot.AddComponent<SplashScreenController>();
		SetField(splash, "videoPath", "splash.mp4");
		SetField(splash, "videoDelay", 1f);
		SetField(splash, "staticSplashDelay", 0.5f);
		SetField(splash, "targetAppLoader", loader);
		SetField(splash, "bg", background);
		boot.SetActive(true);
		Debug.Log("Scene loaded: Splash");

		for (float t = 0; t < seconds && !EngineLoop.QuitRequested; t += frame)
			EngineLoop.Step(frame);
		Application.Quit();
		Console.WriteLine("Stopped after " + Time.realtimeSinceStartup.ToString("F1", CultureInfo.InvariantCulture) + " s in scene '" + Application.loadedLevelName + "'");
		return EngineLoop.Errors.Count == 0 ? 0 : 1;
	}
}
