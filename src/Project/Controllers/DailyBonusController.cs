/*
 * Builds a five-day bonus screen. On start, each day widget gets its reward item and a caption,
 * and the widget whose day can be taken today is highlighted and remembered. Clicking the take
 * button grants one unit of the remembered item, marks the bonus as taken and navigates on.
 * OnEnable attaches the click handler and runs before Start, so a click before the widgets are
 * connected finds no selection and does nothing.
 */
namespace Project.Controllers
{
    using UnityEngine;
    using Project.Services;
    using Project.Views;
    using Project.Dialogs;

    public class DailyBonusController : MonoBehaviour
    {
        [SerializeField]
        private string todayCaption;

        [SerializeField]
        private string dayCaption;

        [SerializeField]
        private GameObject day1Item;

        [SerializeField]
        private GameObject day2Item;

        [SerializeField]
        private GameObject day3Item;

        [SerializeField]
        private GameObject day4Item;

        [SerializeField]
        private GameObject day5Item;

        [SerializeField]
        private GameObject takeBonusButton;
        
        [SerializeField]
        private NavigationInfo nextNavigation;
        
        /// <summary>
        /// Holds the last connected widget whose day can be taken. It is null when no day can be
        /// taken, and then the take button does nothing.
        /// </summary>
        private ShopItemView _selectedItem;
        
        void Start () {
            _selectedItem = null;
            ConnectToWidgets();
        }
        
        void ConnectToWidgets() {
            ConnectWidget(day1Item, 1, DailyBonusSettings.current.day1Item);
            ConnectWidget(day2Item, 2, DailyBonusSettings.current.day2Item);
            ConnectWidget(day3Item, 3, DailyBonusSettings.current.day3Item);
            ConnectWidget(day4Item, 4, DailyBonusSettings.current.day4Item);
            ConnectWidget(day5Item, 5, DailyBonusSettings.current.day5Item);
        }

        void OnEnable()
        {
            UIHelper.AttachOnClick(takeBonusButton, HandleTakeBonusButtonClick);
        }

        void OnDisable()
        {
            UIHelper.DetachOnClick(takeBonusButton, HandleTakeBonusButtonClick);
        }
        
        /// <summary>
        /// A missing widget is skipped, and ShopItemView and DailyBonusItemView are each optional
        /// on a widget. The 5 passed to CanTakeToday matches the five day widgets.
        /// </summary>
        void ConnectWidget(GameObject obj, int day, Good item) {
            if(obj == null) {
                return;
            }
            var canTake = DailyBonus.Current.CanTakeToday(day, 5);
            var shopItemView = obj.GetComponent<ShopItemView>();
            if(shopItemView != null) {
                shopItemView.Item = item;
                shopItemView.UpdateView();
                if(canTake)
                    _selectedItem = shopItemView;
                SelectableElement.SelectObject(obj, canTake);
            }
            var dailyBonusView = obj.GetComponent<DailyBonusItemView>();
            if (dailyBonusView != null) {
                if (canTake)
                {
                    dailyBonusView.SetDayName(todayCaption);
                }
                else
                {
                    // A day that can't be taken now gets the shared caption plus its number, so
                    // day 3 with a caption of "Day" reads "Day 3".
                    dailyBonusView.SetDayName(dayCaption + " " + day);
                }
            }
        }
        void HandleTakeBonusButtonClick(GameObject obj) {
            if(_selectedItem == null) {
                return;
            }
            StoreService.GiveItem(_selectedItem.Item.itemId, 1);
            DailyBonus.Current.Taken();
            GoNext();
        }
        
        void GoNext() {
            App.Navigate(nextNavigation);
        }
    }
}
