/*
 * Closes the mini shop by destroying its own GameObject when the back button is clicked; the
 * handler is attached only while enabled.
 */
using UnityEngine;

namespace Project.Controllers
{
    public class MiniShopController : MonoBehaviour
    {
        [SerializeField]
        private GameObject backButton;

        void Start()
        {
        }

        void OnEnable()
        {
            UIHelper.AttachOnClick(backButton, GoBack);
        }

        void OnDisable()
        {
            UIHelper.DetachOnClick(backButton, GoBack);
        }

        void GoBack(GameObject sender)
        {
            Destroy(gameObject);
        }
    }
}
