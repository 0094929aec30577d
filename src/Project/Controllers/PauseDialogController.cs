/*
 * Pause dialog that sets its panels each time it is enabled: the shop panel when the full-version
 * item is not owned, the follow panel when it is. It closes itself with an Ok result on the first
 * frame in which gameplay is no longer paused, and it listens for shop events only while enabled.
 */
using Project.Dialogs;
using Project.Events;
using Project.Services;
using Project.Shop;
using UnityEngine;

namespace Project.Controllers
{
    public class PauseDialogController : MonoBehaviour, IEventListener<ShopEvent>
    {
        [SerializeField]
        private ShopItem fullVersionItem;

        [SerializeField]
        private GameObject shopPanel;

		[SerializeField]
		private GameObject followPanel;

        private void OnEnable()
        {
            Notification<ShopEvent>.AddListener(this);

			if(StoreService.HasItem(fullVersionItem.itemId))
			{
				shopPanel.SetActive(false);
				followPanel.SetActive(true);
			}
			else
			{
				shopPanel.SetActive(true);
				followPanel.SetActive(false);
			}


        }

        private void OnDisable()
        {
            Notification<ShopEvent>.RemoveListener(this);
        }

        void Update()
        {
            if (Gameplay.Paused)
                return;

            Dialog.CloseDialog(gameObject, ModalResultEnum.Ok);
        }

		public void HandleEvent(ShopEvent e)
		{
		}
    }
}
