/*
 * At Start, spawns the prefab that matches the current app difficulty. It is placed at this
 * object's position and rotation, optionally put under parentCanvas, and given this object's local
 * scale. Easy and Hard have their own prefabs, and any other level uses normalObject. If the
 * chosen prefab slot is empty, nothing is spawned.
 */
using Project;
using UnityEngine;

public class PrefabLoader : MonoBehaviour
{
    [SerializeField]
    GameObject easyObject;
    [SerializeField]
    GameObject normalObject;
    [SerializeField]
    GameObject hardObject;
    [SerializeField]
    Transform parentCanvas;

    void Start()
    {
        LoadAnimation(App.CurrentDifficulty);
    }

    private void LoadAnimation(DifficultyMode currentDufficulty)
    {
        GameObject o;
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

        if (o != null)
        {
            GameObject o1 = Instantiate(o, transform.position, transform.rotation) as GameObject;

            if (parentCanvas != null)
            {
                // Assigning transform.parent keeps the world position, so the copy stays where it
                // was spawned.
                o1.transform.parent = parentCanvas;
            }

            // The scale is copied after reparenting, so it is applied relative to the new parent.
            o1.transform.localScale = transform.localScale;
        }
    }
}
