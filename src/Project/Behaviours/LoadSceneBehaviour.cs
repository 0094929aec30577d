/*
 * On Start, loads sceneName through SceneLoader with loaderSceneName, after an optional delay.
 * When parentalPermissionRequired is set, this happens only after the parental gate succeeds; a
 * failed gate just destroys the object.
 */
using UnityEngine;
using System.Collections;

using Project.Parental;

namespace Project.Behaviours
{
	public class LoadSceneBehaviour : MonoBehaviour
	{
		[SerializeField]
		private string loaderSceneName;

		[SerializeField]
		private string sceneName;

		[SerializeField]
		private float delay;

		[SerializeField]
		private bool parentalPermissionRequired = false;
		
		void Start()
		{
			if (parentalPermissionRequired)
			{
				ParentalGate.ShowGate(delegate(bool success) 
				{
					if (success)
					{
						StartCoroutine(Execute());
					}
					else Destroy(gameObject);
				});
			}
			else StartCoroutine(Execute());
		}

		public IEnumerator Execute()
		{
			if (delay > 0)
			{
				yield return new WaitForSeconds(delay);
			}

			SceneLoader.LoadScene(sceneName, loaderSceneName, null);

			// Waits one frame after requesting the load before destroying this object.
			yield return null;
		
			Destroy(gameObject);
		}
	}
}
