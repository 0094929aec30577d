/*
 * Leaves the shop scene after a purchase. While enabled it listens for shop events, and a
 * completed purchase schedules GoNext one second later, which starts the after-shop sound and
 * navigates to the configured target.
 */
using Project.Events;
using Project.Shop;
using UnityEngine;

namespace Project.Controllers
{
    public class ShopSceneController : MonoBehaviour, IEventListener<ShopEvent>
    {
        [SerializeField]
        private NavigationInfo afterPurchaseNavigation;
        
        void IEventListener<ShopEvent>.HandleEvent (ShopEvent e)
        {
            if(e.Special == ShopEvent.PURCHASE_COMPLETE)
            {
                // Invoke finds the method by its name string, so renaming GoNext stops this call
                // from working.
                Invoke("GoNext", 1);
            }
        }

        void Start()
        {
        }
        
        void OnEnable()
        {
            Notification<ShopEvent>.AddListener(this);
       }
        
        void OnDisable()
        {
            Notification<ShopEvent>.RemoveListener(this);
        }

        private void GoNext()
        {
            // The voice for the bought good plays once the shop is left (CyteBexSoundEvents lives on the app object).
            CyteBexSoundEvents.Instance.StartCoroutine(CyteBexSoundEvents.Instance.AfterShopSound());
            App.Navigate(afterPurchaseNavigation);
        }
    }
}
