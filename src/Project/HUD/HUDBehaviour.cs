/*
 * A base for HUD components. Changed() broadcasts "OnChanged" to every component on the same
 * object and does not require a receiver.
 */
using UnityEngine;

namespace Project.HUD
{
    public abstract class HUDBehaviour : MonoBehaviour
    {
        public void Changed()
        {
            SendMessage("OnChanged", SendMessageOptions.DontRequireReceiver);
        }
    }
}
