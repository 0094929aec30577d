/*
 * Each frame, turns back-key presses into a back navigation and menu-key presses into navigation
 * to menuNavigation. The two checks are separate, so both can fire in the same frame.
 */
using UnityEngine;
using Project;

namespace Project.Controllers
{
    public class HWButtonsController : MonoBehaviour
    {
        [SerializeField]
        private NavigationInfo menuNavigation;

        void Update()
        {
            if (App.Input.BackButtonPressed)
            {
                App.NavigateBack();
            }
            if (App.Input.MenuButtonPressed)
            {
                App.Navigate(menuNavigation);
            }
        }
    }
}
