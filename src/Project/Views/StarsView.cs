using System.Collections.Generic;
using UnityEngine;

namespace Project.Views
{
	/// <summary>
	/// Five stars: the reached ones are shown, each with the score it needs; every star slot can
	/// send an unlock particle.
	/// </summary>
	public class StarsView : MonoBehaviour
	{
		[SerializeField]
		private GameObject[] stars;

		[SerializeField]
		private GameObject[] scoreLabels;

		[SerializeField]
		private UnlockParticleController unlockParticlePrefab;

		public void SetStars(float count)
		{
			if (stars == null)
				return;
			int reached = Mathf.FloorToInt(count);
			for (int i = 0; i < stars.Length; i++)
				UIHelper.Activate(stars[i], i < reached);
		}

		public void SetScores(int[] scores)
		{
			if (scoreLabels == null)
				return;
			for (int i = 0; i < scoreLabels.Length && i < scores.Length; i++)
				UIHelper.SetText(scoreLabels[i], scores[i].ToString());
		}

		/// <summary>
		/// One particle at each star slot, reached or not, so that a card with no stars yet still
		/// unlocks the next one.
		/// </summary>
		public List<UnlockParticleController> InitUnlockParticles()
		{
			List<UnlockParticleController> particles = new List<UnlockParticleController>();
			if (stars == null || unlockParticlePrefab == null)
				return particles;
			foreach (GameObject star in stars)
			{
				if (star != null)
					particles.Add((UnlockParticleController)Instantiate(unlockParticlePrefab, star.transform.position, Quaternion.identity));
			}
			return particles;
		}
	}
}
