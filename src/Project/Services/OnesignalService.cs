/*
 * Initializes the OneSignal push library at Start and routes received notifications to the
 * listener's handler.
 */
using UnityEngine;

namespace Project.Services
{
	public class OnesignalService : MonoBehaviour
	{
		[SerializeField]
		string appId;

		[SerializeField]
		string googleProjectNumber;

		void Start ()
		{
			OneSignal.Init (appId, googleProjectNumber, OnesignalServiceListener.HandleNotification);
		}
	}
}
