/*
 * Forwards Unity's mouse-down callback as an OnClick message, needing no receiver.
 */
using UnityEngine;

public class NGUIEventCompatabilityObject : MonoBehaviour {

    public void OnMouseDown()
    {
        SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

}
