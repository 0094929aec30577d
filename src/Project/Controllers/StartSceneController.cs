/*
 * Drives the difficulty-selection screen. Whenever the scroll view centers a child, that child's
 * DifficultyView becomes the current difficulty and the start button shows whether it is opened.
 * Pressing start, or tapping the selected and opened view, applies the centered view's mode. It
 * then navigates to the daily bonus when that is active and not yet taken today, and otherwise to
 * the next scene.
 */
using System;
using Project.Dialogs;
using Project.Services;
using Project.Analytics;
using Project.Views;
using UnityEngine;
using Project.Parental;
using System.Collections.Generic;

namespace Project.Controllers
{
    public class StartSceneController : MonoBehaviour
    {
        [SerializeField]
        private DifficultyListView listView;
        [SerializeField]
        private GameObject startButton;
        [SerializeField]
        private DifficultyView[] diffViews;

        [SerializeField]
        private NavigationInfo dailyBonusNavigation;

        [SerializeField]
        private NavigationInfo nextNavigation;

        private UICenterOnChild centerOnChild;


        void Start()
        {
            UIHelper.AttachOnClick(startButton, HandleStartButton);

            foreach (DifficultyView view in diffViews)
                UIHelper.AttachOnClick(view.gameObject, HandleDiffViewButton);

            centerOnChild = listView.GetComponent<UIScrollView>().centerOnChild;
            centerOnChild.onCenter += OnItemCentered;
        }

		private void OnEnable()
		{
		}

		private void OnDisable()
		{
		}

        void OnItemCentered (GameObject centeredObject)
        {
            UpdateStartButton(centeredObject);
        }

        void UpdateStartButton (GameObject centeredObject)
        {
            DifficultyView view = centeredObject.GetComponent<DifficultyView>();
            // SetCurrentDifficulty runs even when the centered object has no DifficultyView; only
            // the button update is skipped then.
            DifficultyView.SetCurrentDifficulty (view);
            if (view == null)
                return;

            startButton.GetComponent<StartButtonController>().UpdateState(view.isOpened);
        }

        public void HandleStartButton(GameObject obj)
        {
            // Uses the centered view rather than obj, so a tap on a view and a start press both
            // apply the centered mode.
            GameObject centered = listView.GetComponent<UIScrollView>().centerOnChild.centeredObject;
            DifficultyView centeredView = centered != null ? centered.GetComponent<DifficultyView>() : null;
            if (centeredView == null)
                return;
            // After the first accepted press the start button stops responding, while taps on the
            // views stay attached.
            UIHelper.DetachOnClick(startButton, HandleStartButton);
            DifficultyMode mode = centeredView.Mode;
            App.ChangeDifficulty (mode);
            Debug.Log("Set difficulty to " + mode);
            GoNext();
        }

		
        public void HandleDiffViewButton(GameObject obj)
		{
			DifficultyView view = obj.GetComponent<DifficultyView>();
			if (view != null && view.isSelected && view.isOpened)	{
                HandleStartButton(obj);
                SoundManager.Instance.PlaySound ("openedDiffLevel");
            }
			else if (view != null && view.isSelected && !view.isOpened) {
                SoundManager.Instance.PlaySound ("closedDiffLevel");

				Dictionary<string, String> Params = new Dictionary<string, string> ();

				Params.Add("tap_to_lock_diff", "");

				AnalyticsService.LogEvent (view.Mode.ToString(), Params);
			}

        }
        
        private void GoNext()
        {
            // показываем daily bonus если ещё не был открыт сегодня
            // или просто переходим на загрузку игры
            if (dailyBonusNavigation != null && dailyBonusNavigation.active && !DailyBonus.Current.IsTakenToday())
                App.Navigate(dailyBonusNavigation);
            else
    			App.Navigate(nextNavigation);
        }


    }
}
