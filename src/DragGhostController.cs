/*
 * Clicking the ghost finishes its linked controller, but only while that controller is selected.
 */
using UnityEngine;

public class DragGhostController : MonoBehaviour {

    public BaseStateController ParentDragAndTapStateController;

    private void OnMouseDown()
    {
        if (ParentDragAndTapStateController != null)
        {
            if (ParentDragAndTapStateController.IsSelected)
            {
                ParentDragAndTapStateController.IsFinished = true;
            }
        }
    }
}
