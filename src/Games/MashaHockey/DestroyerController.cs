/*
 * Destroys an object after 0.1 seconds when it enters the trigger twice in a row; another object
 * entering in between resets the count.
 */
using UnityEngine;

namespace Games.MashaHockey
{
	public class DestroyerController : MonoBehaviour
	{
		private bool within;

		private GameObject incomingObject;

		private void Update()
		{
			// Unity's == treats a destroyed object as null, so the marker resets after the
			// destroy.
			if(incomingObject == null)
			{
				within = false;
			}
		}

		private void OnTriggerEnter(Collider col)
		{
			if(col.gameObject != incomingObject)
			{
				within = false;
			}
			incomingObject = col.gameObject;

			if(!within)
			{
				within = true;
			}
			else
			{
				Destroy (incomingObject, 0.1f);
				within = false;
			}
		}
	}
}
