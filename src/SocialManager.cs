/*
 * Static bridge to Android Java leaderboard code. Initialize loads the Java utility class, fetches
 * the current Unity activity and passes it to Init; PublishScore submits through that class and is
 * skipped until Initialize has run. ShowLeaderboard opens the leaderboard UI through StartPackage,
 * which looks up the activity again instead of using the cached one.
 */
using UnityEngine;

public class SocialManager
{


    public static AndroidJavaClass utils;
    public static AndroidJavaClass unityActivityClass;
    public static AndroidJavaObject activityObj;

    public static void Initialize()
    {
        Debug.Log("INITIALIZE SOCIAL");
        utils = new AndroidJavaClass("com.elvarex.leaderboard.TILeaderboardsUtils");
        unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // currentActivity is the UnityPlayer static field that holds the running Android activity.
        activityObj = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
        utils.CallStatic("Init", activityObj);
        Debug.Log("Leaderboards initialized");
    }

    public static void PublishScore(string boardName, long score)
    {
        if (utils != null)
        {
            // boardName and score go to the static Java method SubmitScore as a string and a long.
            utils.CallStatic("SubmitScore", boardName , score );
        }
    }

    public static void ShowLeaderboard()
    {
        // Only logs whether Social.Active is set; the check does not change what is shown.
        Debug.Log("Show leader board: " + (Social.Active != null));
        StartPackage("com.elvarex.leaderboard.TILeaderboards");
    }

    public static void StartPackage(string package)
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass serviceClass = new AndroidJavaClass("com.elvarex.leaderboard.TILeaderboards");
        serviceClass.CallStatic("ShowLeaderboardsUI", unityActivity);
    }

}
