/*
 * Runs a dialog that offers to spend one unit of a good for extra play time. With a positive
 * balance, using it adds timeBonus to the current gameplay time limit, takes one unit and closes
 * the dialog. A zero balance goes through the parental gate to the mini-shop instead. A GoodEvent
 * for the same good refreshes the view and focuses this dialog again, so a balance change made
 * meanwhile is shown.
 */
using System;
using Project.Events;
using Project.Parental;
using Project.Services;
using Project.Shop;
using Project.Views;
using UnityEngine;

namespace Project.Controllers
{
    public class UseBonusController : MonoBehaviour, IEventListener<GoodEvent>
    {
        [SerializeField]
        private Good useItem;
        
        [SerializeField]
        private UseBonusView bonusView;
        
        [SerializeField]
        private GameObject cancelButton;
        
        [SerializeField]
        private float timeBonus = 5;
        
        [SerializeField]
        private String timeUnits;

        [SerializeField]
        private String enoughText;

        [SerializeField]
        private String notEnoughText;

        [SerializeField]
        private GameObject useBonusControl;
    
        [SerializeField]
        private GameObject miniShopControl;

        void IEventListener<GoodEvent>.HandleEvent(GoodEvent e)
        {
            if(useItem != null && e.ItemId == useItem.itemId)
            {
                UpdateView();
                Control.FocusControl(useBonusControl);
            }
        }

        void Start()
        {
            UpdateView();
        }

        void UpdateView()
        {
            if (bonusView == null)
                        return;
            int balance = StoreService.GetBalance(useItem.itemId);
            bonusView.Amount = balance;
            if(balance > 0)
            {
                // Example: enoughText Use, title Clock, timeBonus 5 and timeUnits sec give the
                // text Use Clock (+5 sec)?
                bonusView.Text = (enoughText+" "+useItem.title+" (+" + timeBonus + " " + timeUnits + ")?");

            }
            else {
                // With zero balance and no mini-shop set, nothing can be bought, so the dialog
                // closes.
                if (miniShopControl != null)
                    bonusView.Text = notEnoughText + " " + useItem.title + " ?";
                else
                    Close();
            }

        }
        
        void OnEnable()
        {
            UIHelper.AttachOnClick(cancelButton, HandleCancelButtonClick);
            
            if (bonusView != null)
            {
                // Assigned, not added, so this is the view's only handler; it is cleared again on
                // disable.
                bonusView.OnUseBonus = HandleViewButtonClick;
            }

            Notification<GoodEvent>.AddListener(this);
       }
        
        void OnDisable()
        {
            UIHelper.DetachOnClick(cancelButton, HandleCancelButtonClick);
            
            if (bonusView != null)
            {
                bonusView.OnUseBonus = null;
            }

            Notification<GoodEvent>.RemoveListener(this);
        }

        private void HandleCancelButtonClick(GameObject obj)
        {
            Close();
        }
        
        private void Close()
        { 
            Control.CloseControl(gameObject);
        }
        
        private void HandleViewButtonClick()
        {
            // The balance is read again at click time rather than taken from the view.
            int balance = StoreService.GetBalance(useItem.itemId);
            if(balance > 0)
            {
                Gameplay.Context.Time.AddLimit(timeBonus);
                StoreService.TakeItem(useItem.itemId, 1);
                Close();
                return;
            }
            
            // A failed gate leaves the dialog open as it is.
            ParentalGate.ShowGate(delegate(bool success) {
                if(success)
                {
                    Control.FocusControl(miniShopControl);
                }
            });

        }

    }
}
