/*
 * Once a second, writes the remaining time of the global timer named after the bonus id into
 * timeLabel.
 */
using Project.Managers;
using System;
using System.Collections;
using UnityEngine;

namespace Project.Bonuses.Views
{
	public class TimedBonusView : MonoBehaviour
	{
		[SerializeField]
		BonusInfo bonus;

		[SerializeField]
		GameObject timeLabel;

		TimeSpan _bonusPeriod;
		void Start()
		{
			if(bonus != null)
			{
				_bonusPeriod = bonus.GetPeriod();
				StartCoroutine(updateTimeLabel());
			}
		}

		IEnumerator updateTimeLabel()
		{
			while(true)
			{				
				// The label is left unchanged while no timer exists for this bonus.
				if(TimerManager.Global.HasTimer(bonus.id))
				{
					TimeSpan ts = TimerManager.Global.GetRestTime(bonus.id, _bonusPeriod);
					// Only Hours is shown, not Days, so the output looks like 1:05:09.
					UIHelper.SetText(timeLabel, String.Format("{0}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds));
				}
				
				yield return new WaitForSeconds(1);
			}
		}
	}
}
