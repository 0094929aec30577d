/*
 * A back-button click instantiates the backCommand prefab if one is set. The handler is attached
 * on enable and removed on disable, so only an active controller reacts.
 */
using UnityEngine;

namespace Project.Controllers
{
    public class SceneController : MonoBehaviour
    {
        [SerializeField]
        private GameObject backButton;

        [SerializeField]
        private GameObject backCommand;

        void OnEnable()
        {
            UIHelper.AttachOnClick(backButton, GoBack);
        }
        
        void OnDisable()
        {
            UIHelper.DetachOnClick(backButton, GoBack);
        }

        private void GoBack(GameObject sender)
        {
            if(backCommand != null)
                Instantiate(backCommand);
        }

    }
}
