/*
 * Passes an animation event's name on to a GhostWasherController on the same object, if present.
 */
using UnityEngine;

public class BroomController : MonoBehaviour
{
    public void EndBroomAnimation(string name)
    {
        GhostWasherController ghost = GetComponent<GhostWasherController>();

        if (ghost != null)
        {
            ghost.EndAnimation(name);
        }
    }
}
