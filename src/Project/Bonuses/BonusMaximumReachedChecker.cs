/*
 * Checks each frame whether the bonus flag MaximumReached is set, and shows the configured dialog
 * once for each time it is raised.
 */
using Project.Dialogs;
using UnityEngine;
using System.Collections;

namespace Project.Bonuses
{	
	public class BonusMaximumReachedChecker : MonoBehaviour
	{
		[Tooltip("Бонус")]
		[SerializeField]
		BonusInfo bonus;

		[SerializeField]
		DialogInfo dialog;
		
		void Start()
		{
		}

		bool _showing;

		void Update()
		{
			if(bonus == null)
				return;

			if(!_showing && bonus.MaximumReached)
			{
				StartCoroutine(ShowDialog());
			}
		}

		IEnumerator ShowDialog()
		{
			_showing = true;
			
			// Clearing the flag first, together with the _showing guard, stops one raise from
			// opening the dialog twice.
			bonus.MaximumReached = false;
			if(dialog != null)
			{
				yield return StartCoroutine(Project.Dialogs.Dialog.ShowDialog(dialog));
			}

			_showing = false;
		}
	}
}
