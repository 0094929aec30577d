/*
 * Picks a difficulty level when the object wakes, shows the matching one of three preplaced scene
 * objects and destroys the other two. The level comes from the running app when App.Controller
 * exists, either the current level or the highest opened one, depending on useCurrentLevel.
 * Otherwise it comes from the PlayerPrefs key "current_mode". Because this runs in Awake, the
 * unused objects are removed before any Start runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Project;

public class AnimationLoader : MonoBehaviour
{
    [SerializeField]
    GameObject easyObject;
    [SerializeField]
    GameObject normalObject;
    [SerializeField]
    GameObject hardObject;
    /// <summary>
    /// When true, the app's current difficulty is used. When false, the player's highest opened
    /// difficulty is used. This flag only matters when App.Controller is present.
    /// </summary>
    [SerializeField] private bool useCurrentLevel=true;

    void Awake()
    {
        DifficultyMode currentDufficulty;
        if (App.Controller!=null)
        {
            if (useCurrentLevel)
            {
                currentDufficulty = App.CurrentDifficulty;
            }
            else
            {
                currentDufficulty = App.Player.Progress.GetMaxOpenedDifficultyLevel();
            }
        }
        else
        {
            // With no app controller, the stored int is cast to the enum. A missing key gives 0,
            // which is the enum's first value.
            currentDufficulty = (DifficultyMode) (PlayerPrefs.GetInt("current_mode", 0));
        }
        Debug.Log(currentDufficulty);
        LoadAnimation(currentDufficulty);
    }

    private void LoadAnimation(DifficultyMode currentDufficulty)
    {
        List<GameObject>  l = new List<GameObject>{easyObject, normalObject, hardObject};

        GameObject o;
        // Easy and Hard map to their own objects. Normal and any other value fall through to
        // normalObject.
        switch (currentDufficulty)
        {
            case DifficultyMode.Easy:
                o = easyObject;
                break;
            case DifficultyMode.Hard:
                o = hardObject;
                break;
            default:
                o = normalObject;
                break;
        }

        // If the chosen slot is empty, nothing is activated or destroyed, and all three objects
        // stay as they were.
        if (o != null)
        {
            o.SetActive(true);
            foreach (GameObject o1 in l)
            {
                if (!o1.Equals(o))
                {
                    // DestroyImmediate removes the other objects at once rather than at the end of
                    // the frame.
                    DestroyImmediate(o1);
                }
            }
        }
    }
}
