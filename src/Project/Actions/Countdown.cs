/*
 * Each time the object is enabled, it shows a countdown from seconds down to 1, one number per
 * second, and replays its legacy animation on each number. After the last number it deactivates
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Project.Actions
{
	public class Countdown : MonoBehaviour {
		[SerializeField]
		private int seconds = 3;
		
		// Use this for initialization
		void Start () {
		
		}
		
		void OnEnable()
		{
			StartCoroutine(DoCountdown());
		}
		
		void OnDisable()
		{
		}
		
		private IEnumerator DoCountdown()
		{
			var anim = animation;
			
			for (int i = seconds; i > 0; i--)
			{
				UIHelper.SetText(gameObject, i.ToString());
				
				if (anim != null)
				{
					anim.Rewind();
					anim.Play();
				}
				
				yield return new WaitForSeconds(1);
			}
			
			gameObject.SetActive(false);
		}
	}
}
