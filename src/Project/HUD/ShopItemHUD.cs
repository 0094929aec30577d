/*
 * Shows the store balance for one good and pulses when that balance changes. It listens for
 * GoodEvent only while enabled. On a balance change for the good, or for its unlimited variant, it
 * refreshes the label and calls Changed() so that effects on the same object run.
 */
using UnityEngine;
using Project.Services;
using Project.Events;

namespace Project.HUD
{
	public class ShopItemHUD : HUDBehaviour, IEventListener<GoodEvent>
	{
        [SerializeField]
		private Good good;

        [SerializeField]
		private UILabel label;

        void IEventListener<GoodEvent>.HandleEvent (GoodEvent e)
		{
            if (good != null && e.Special == GoodEvent.BALANCE_CHANGED)
			{
                // The good's unlimited variant also counts, because owning it changes what the
                // label shows.
                if (good.itemId == e.ItemId || (good.unlimitGood != null && good.unlimitGood.itemId == e.ItemId))
				{
					UpdateLabel();
                    Changed();
                }
			}
		}
		
		void Start()
		{
			UpdateLabel();
		}

        void OnEnable()
        {
            Notification<GoodEvent>.AddListener(this);
            UpdateLabel();
        }
        
		void OnDisable()
		{
			Notification<GoodEvent>.RemoveListener(this);
		}
		
		/// <summary>
		/// The label shows "x0" when no good is set, "999*" when the good is unlimited, and "x"
		/// plus the balance otherwise. For example, a balance of 3 shows "x3".
		/// </summary>
		void UpdateLabel () 
		{
            if (label == null) return;
            if (good == null)
            {
                label.text = "x0";
                return;
            }

            if (good != null)
            {
                if (StoreService.IsUnlimited(good.itemId))
                {
                    label.text = "999*";
                }
                else
                {
                    label.text = "x" + StoreService.GetBalance(good.itemId);
                }
				return;
			}

		}
	}
}
