/*
 * After an optional delay, loads each named scene additively in turn on start, then destroys its
 * own game object.
 */
using System.Collections;
using UnityEngine;

namespace Project.Behaviours {

	public class LoadAdditionalScenesBehaviour : MonoBehaviour {

		[SerializeField] private string[] scenes;
		[SerializeField] private float delay;

		public LoadAdditionalScenesBehaviour() { }

		private void Start() {
			StartCoroutine(Load());
		}

		private IEnumerator Load() {
			if (delay > 0f) {
				yield return new WaitForSeconds(delay);
			}
			foreach (string sceneName in scenes) {
				if (string.IsNullOrEmpty(sceneName)) {
					continue;
				}
				// Yielding the operation makes each load finish before the next begins.
				yield return Application.LoadLevelAdditiveAsync(sceneName);
			}
			yield return null;
			Destroy(gameObject);
		}

	}

}
