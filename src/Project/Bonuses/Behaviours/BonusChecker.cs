/*
 * Grants the candy bonus and schedules local reminders around app focus. Start restores the hour
 * gate, builds five daily notifications and one candy notification with localized text, then calls
 * StopNotifications. That method runs checkBonus, which may grant the bonus, and cancels all
 * pending notifications. Losing focus or quitting calls StartNotifications, which schedules the
 * candy reminder and the daily reminders. Those reminder times are pushed out of 22:00–08:00.
 * State across launches lives in PlayerPrefs "notif" (when the reminder fires), "candysGate"
 * (required hours) and the global "24hDelay" timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Project;
using Project.Bonuses;
using Project.Bonuses.Events;
using Project.Dialogs;
using Project.Events;
using Project.Services;
using Project.Managers;
using Project.Notifications;
using SmartLocalization;

namespace Project.Bonuses.Behaviours
{
	//Данный класс определяет баланс монет на счету и выдает бонус, если баланс меньше определенной суммы.
	public class BonusChecker : MonoBehaviour, IEventListener<GoodEvent>, IEventListener<LocalizationChangedEvent>
	{
		//---Static---------------------------------
		public static BonusChecker Instance;
		//------------------------------------------

		[Tooltip("Бонус")]
		[SerializeField]
		private BonusInfo bonus;
		
		[SerializeField]
		private DialogInfo dialog;
		
		//------------------------------------------
		//------------------------------------------
		[Tooltip("Бонус")]
		[SerializeField]
		private LocalNotificationInfo notificationInfo;
		
		[SerializeField]
		private LocalNotificationInfo[] daysNotificationsInfo;
		//------------------------------------------
		
		//------------------------------------------
		public bool BonusReady = true;
		public bool FullVersion;
		public bool GiveCandy;
		/// <summary>
		/// After a grant, checkBonus stores this as the number of hours the "24hDelay" timer must
		/// reach before the next grant can happen.
		/// </summary>
		public int NotificationBlockHours;

		public LocalDailyNotificationsInfo DailyNotificationsDelay;
		//------------------------------------------
		private string[] _candyNotificationMessedges = new string[3];
		/// <summary>
		/// Hours required on the "24hDelay" timer; 0 lets the gate pass for any non-negative timer
		/// value.
		/// </summary>
		private int _candysGate = 0;
		//------------------------------------------
		
		//-------------------------------
		LocalNotification[] daysNotifications = new LocalNotification[5];
		private LocalNotification _candyNotification = new LocalNotification();

		/// <summary>
		/// Blocks a second StartNotifications until focus returns; both focus loss and quit call
		/// that method.
		/// </summary>
		private bool _dailyNotifActivated = false;
		private string _randomCandyNotMessedge;
		//------------------------------------------

		private ILocalNotificationService _serviceImpl;

		private bool _pushesConfirmed = false;

		//------------------------------------------
		void IEventListener<GoodEvent>.HandleEvent(GoodEvent e)
		{
			// Example with maximum 10 and threshold 3: a balance of 7 is above the threshold, so
			// the pending reminder time, the "24hDelay" timer and the gate are all cleared, and
			// the next check can grant again once a reminder time has passed.
			if ( bonus != null && bonus.good.itemId == e.ItemId && e.Special == GoodEvent.BALANCE_CHANGED )
			{
				int amount = StoreService.GetBalance(bonus.good.itemId);
				
				if ( amount > bonus.maximumAmount )
					amount = bonus.maximumAmount;
				
				if ( amount > bonus.thresholdAmount )
				{
					PlayerPrefs.DeleteKey("notif");
					TimerManager.Global.RemoveTimer("24hDelay");

					_candysGate = 0;
					PlayerPrefs.DeleteKey("candysGate");
					PlayerPrefs.Save();

				}
			}
		}

		void IEventListener<LocalizationChangedEvent>.HandleEvent(LocalizationChangedEvent e)
		{
			// Assumes Start has already filled daysNotifications; before that the entries are
			// null.
			for (int i = 0; i < daysNotifications.Length; i++)
			{
				daysNotifications[i].title = LanguageManager.Instance.GetTextValue(daysNotificationsInfo[i].title);
				daysNotifications[i].message = LanguageManager.Instance.GetTextValue(daysNotificationsInfo[i].GetRandomMessage);
			}
			
			_candyNotification.title = LanguageManager.Instance.GetTextValue(notificationInfo.title);
			// The candy message key is picked once in Start, so a language change re-translates
			// the same message rather than picking another.
			_candyNotification.message = LanguageManager.Instance.GetTextValue(_randomCandyNotMessedge);

		}
		
		//------------------------------------------
		void Awake(){
		
			Instance = this;
			// Scheduling and cancelling both go through the Android implementation of
			// ILocalNotificationService.
			_serviceImpl = new AndroidLocalNotificationServiceImpl();
		}

		//------------------------------------------
		public void IOSNotificationCheck(){
		}

		//------------------------------------------
		void Start()
		{
			_dailyNotifActivated = false;

			if ( PlayerPrefs.HasKey("candysGate") )
			{
				_candysGate = PlayerPrefs.GetInt("candysGate");
			}
			_candyNotificationMessedges[0] = daysNotificationsInfo[2].messages[1];
			_candyNotificationMessedges[1] = daysNotificationsInfo[2].messages[2];
			_candyNotificationMessedges[2] = daysNotificationsInfo[4].messages[2];

			// Random.Range with ints excludes the upper bound, so the index is 0, 1 or 2.
			_randomCandyNotMessedge = _candyNotificationMessedges[UnityEngine.Random.Range(0, _candyNotificationMessedges.Length)]; 
			
			for ( int i = 0 ; i < daysNotifications.Length ; i++ )
			{
				daysNotifications[i] = AddNotification();
				daysNotifications[i].title = LanguageManager.Instance.GetTextValue(daysNotificationsInfo[i].title);
				daysNotifications[i].message = LanguageManager.Instance.GetTextValue(daysNotificationsInfo[i].GetRandomMessage);
			}


			_candyNotification = AddNotification();
			
			// Unless the "notified" key exists, the candy notification first gets
			// DateTime.MaxValue; updateNotification later gives it a real delay.
			if ( !PlayerPrefs.HasKey("notified") )
				_candyNotification.Schedule(DateTime.MaxValue);
			
			if ( notificationInfo != null )
			{
				_candyNotification.title = LanguageManager.Instance.GetTextValue(notificationInfo.title);
				_candyNotification.message = LanguageManager.Instance.GetTextValue(_randomCandyNotMessedge);
			}

			// Runs the bonus check at launch and cancels notifications left over from the previous
			// session.
			StopNotifications();
		}
		//==========================================


		//==========================================
		void SaveData(DateTime time, string id) {
			// Stores the time as six ints under id plus suffixes, with id itself as a presence
			// flag; fractions of a second are dropped.
			PlayerPrefs.SetInt(id, 1);
			PlayerPrefs.SetInt(id + "y", time.Year);
			PlayerPrefs.SetInt(id + "mo", time.Month);
			PlayerPrefs.SetInt(id + "d", time.Day);
			PlayerPrefs.SetInt(id + "h", time.Hour);
			PlayerPrefs.SetInt(id + "mi", time.Minute);
			PlayerPrefs.SetInt(id + "s", time.Second);
			PlayerPrefs.Save();
		}
		
		//------------------------------------------
		DateTime LoadData(string id)
		{
			if ( PlayerPrefs.HasKey(id) )
			{
				return new DateTime(
					PlayerPrefs.GetInt(id + "y"),
					PlayerPrefs.GetInt(id + "mo"),
					PlayerPrefs.GetInt(id + "d"),
					PlayerPrefs.GetInt(id + "h"),
					PlayerPrefs.GetInt(id + "mi"),
					PlayerPrefs.GetInt(id + "s"));
			}
			else
			{
				// MaxValue for a missing key makes the "notif" < Now test in checkBonus false, so
				// no grant happens without a saved reminder.
				return DateTime.MaxValue;
			}
		}
		//------------------------------------------
		void OnEnable()
		{
			// GoodEvent listening depends on bonus being assigned, and OnDisable uses the same
			// test so add and remove stay paired.
			if ( bonus != null )
			{
				Notification<GoodEvent>.AddListener(this);
			}

			Notification<LocalizationChangedEvent>.AddListener(this);
		}

		//------------------------------------------
		void OnDisable()
		{
			if ( bonus != null )
			{
				Notification<GoodEvent>.RemoveListener(this);
			}

			Notification<LocalizationChangedEvent>.RemoveListener(this);
		}
		
		//------------------------------------------
		void updateNotification()
		{
			// Schedules the candy reminder only when the balance, capped at maximumAmount, is at
			// or below thresholdAmount. It saves the firing time as local Now plus the bonus
			// period, which checkBonus later compares against local Now.
			int amount = StoreService.GetBalance(bonus.good.itemId);
			//------------------------------------------
			if ( amount > bonus.maximumAmount )
				amount = bonus.maximumAmount;

			//------------------------------------------
			if ( amount <= bonus.thresholdAmount )
			{
				TimeSpan timeSpan = TimerManager.Global.GetTime(bonus.id);
				TimeSpan period = TimeSpan.FromSeconds(bonus.GetPeriod().TotalSeconds);
				

				SaveData( DateTime.Now.Add(period), "notif" );
				
				_candyNotification.ScheduleFromDelay( period.TotalSeconds );

				if ( _serviceImpl != null )
				{
					_serviceImpl.ScheduleNotification(_candyNotification);
				}
			}
		}

		//------------------------------------------
		private void checkBonus(){

			// Example: a gate of 24 with 10 hours on the timer closes the gate, and BonusReady
			// becomes false; a gate of 0 passes.
			if(TimerManager.Global.GetTime("24hDelay").TotalHours >= _candysGate)
			{
				BonusReady = true;
				
				// Grants only when a reminder was saved and its time has gone by. The timer is
				// then restarted and the gate raised to NotificationBlockHours before the grant
				// coroutine runs.
				if(LoadData("notif") < DateTime.Now){
					
					Debug.Log("Notifications: даем конфет.");
					
					PlayerPrefs.DeleteKey("notif");
					TimerManager.Global.RemoveTimer("24hDelay");

					TimerManager.Global.StartTimer("24hDelay");
					PlayerPrefs.SetInt("candysGate", NotificationBlockHours);
					PlayerPrefs.Save();
					_candysGate = NotificationBlockHours;

					// Cleared so a focus loss right after a grant does not schedule another candy
					// reminder.
					BonusReady = false;
					StartCoroutine(giveBonus());
				}
			}
			else{
				BonusReady = false;
			}
			
			
			TimerManager.Global.RemoveTimer("candyTimer");
			
		}
		

		//------------------------------------------
		private IEnumerator giveBonus(){
			
			// The grant tops the balance up to the maximum. Example: maximum 10 and current
			// balance 4 give 6.
			int curAmount = StoreService.GetBalance(bonus.good.itemId);
			int pastTimeAmount = bonus.maximumAmount;
			int requiredToMaximum = bonus.maximumAmount - curAmount;
			
			if ( pastTimeAmount > requiredToMaximum )
				pastTimeAmount = requiredToMaximum;
			
			yield return new WaitForSeconds(2);
			
			bonus.MaximumReached = true;
			HappenedEvents.Global.TakenBonuses.Add(bonus);

			StoreService.GiveItem( bonus.good.itemId, pastTimeAmount );
			
			BonusState state = App.BonusStateManager.GetState(bonus.id);
			state.Taken(pastTimeAmount);
			
			// Listeners such as MashaAvatarController react to this event; TakenMaximum is left
			// false here.
			Notification<BonusEvent>.Notify( new BonusEvent( bonus, BonusEvent.TAKEN ) );
		}

		//------------------------------------------
		public void StopNotifications()
		{
			// The check comes first, so a due grant starts before pending notifications are
			// cancelled.
			checkBonus();

			if ( _serviceImpl != null )
			{
				_serviceImpl.CancelAllNotifications();
			}
			
		}

		//------------------------------------------
		public void StartNotifications()
		{
			// Guards against scheduling the reminders twice, since both focus loss and quit call
			// this.
			if ( _dailyNotifActivated )
				return;
			
			_dailyNotifActivated = true;
			
			// Full versions never get the candy reminder; daily reminders are scheduled either
			// way.
			if( !FullVersion && BonusReady ){
				updateNotification();
			}

			for ( int i = 0 ; i < daysNotifications.Length ; i++ )
			{
				// Delay i comes from DailyNotificationsDelay and is moved out of the night window
				// by ChechBlackZone before scheduling.
				daysNotifications[i].ScheduleFromDelay( ChechBlackZone(DailyNotificationsDelay.GetDayNotificationTime(i)) );

				if ( _serviceImpl != null )
				{
					_serviceImpl.ScheduleNotification(daysNotifications[i]);
				}
			}
		}

		//------------------------------------------
		private void OnApplicationFocus(bool focused)
		{
			// Regaining focus re-arms StartNotifications and cancels what was scheduled while the
			// app was away.
			if (focused) 
			{
				_dailyNotifActivated = false;
				StopNotifications();
			} else {
				StartNotifications();
			}
		}

		//------------------------------------------
		private double ChechBlackZone(TimeSpan scheduledTime)
		{
			// Returns a delay in seconds. Example: at 20:00, a 3 h delay lands at 23:00, which is
			// 22 or later, so the method returns 9 h + 3 h = 12 h and the reminder fires at 08:00
			// the next day. A 8 h delay lands at 04:00, which is before 8, so it returns 4 h + 8 h
			// = 12 h, also 08:00. Other times are returned unchanged.
			DateTime scheduledTimeResult = DateTime.Now.Add(scheduledTime);

			// Formatting with "HH" gives the 24-hour hour of the target time, the same value as
			// scheduledTimeResult.Hour.
			int hoursFromSetup = int.Parse(DateTime.Now.Add(scheduledTime).ToString("HH"));

			if(hoursFromSetup >= 22){

				DateTime tomorrow = scheduledTimeResult.AddDays(1);
				DateTime checkTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 8, 0, 0);
				double d = checkTime.Subtract(scheduledTimeResult).TotalSeconds + scheduledTime.TotalSeconds;

				return d;
			}
			else if(hoursFromSetup < 8){
				DateTime checkTime = new DateTime(scheduledTimeResult.Year, scheduledTimeResult.Month, scheduledTimeResult.Day, 8, 0, 0);
				double d = checkTime.Subtract(scheduledTimeResult).TotalSeconds + scheduledTime.TotalSeconds;

				return d;
			}

			return scheduledTime.TotalSeconds;
		}

		//------------------------------------------
		public static LocalNotification AddNotification ()
		{
			// Only creates a LocalNotification; it is scheduled later through _serviceImpl.
			LocalNotification notification = new LocalNotification();

			return notification;
		}
		//==========================================
		void OnApplicationQuit() {
			StartNotifications();
		}
		//==========================================
	}
}
