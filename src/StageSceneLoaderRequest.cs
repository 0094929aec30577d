/*
 * Holds a scene name and a completion flag that starts out false.
 */
using UnityEngine;
using SmartLocalization;

using UnityEngine.SceneManagement;

public class StageSceneLoaderRequest
{
    public string SceneName;
    public bool IsDone;

    public StageSceneLoaderRequest(string sceneName)
    {
        SceneName = sceneName;
        IsDone = false;
    }
}
