/*
 * Obstacle spawned by the airplane rules. Start picks one random child, activates it, and disables
 * the colliders of the other children; index 1 counts as a wall. Each unpaused frame it moves left
 * by screenWidth × the rules' current speed per second, and it destroys itself once past
 * -screenWidth. When an mm_Penguin enters, it plays the active child's collision sound, slows the
 * plane (a full stop for a wall) and plays the sad animation. When the penguin leaves a wall,
 * ResetStop lets the speed recover.
 */
using UnityEngine;

using Project;
using CYTEBEX.ValnoRio;

namespace CYTEBEX.ValnoRio {
	public class mm_AirplaneObstacle : MonoBehaviour {
		public GameObject[] obstacles;

		private mm_AirplaneGameRules _rules;

		private bool _isWall;
		
		void Start() {
			_rules = (mm_AirplaneGameRules)mm_basicGameRules.inst;

			int id = UnityEngine.Random.Range(0, obstacles.Length);
			for(int i = 0;i < obstacles.Length; i++)
			{
				if(i != id)
				{
					obstacles[i].GetComponent<Collider2D>().enabled = false;
				}
			}
			if (id == 1) {
				_isWall = true;
			}
			obstacles[id].SetActive(true);
		}

		public void DoTriggerStuff(Collider2D col)
		{
			mm_Penguin penguin = col.GetComponent<mm_Penguin>();
			if(penguin == null)return;

            switch (GetObstacleId())
            {
                case 0:
                    SoundManager.Instance.PlaySound("webCollide");
                    break;
                case 1:
                    SoundManager.Instance.PlaySound("rockCollide");
                    break;
                case 2:
                    SoundManager.Instance.PlaySound("beesCollide");
                    break;
            }
			_rules.Decelerate(_isWall);

			AirPlaneSounds.Instance.PlayCollisionSound();

			MashaNewAnimator.Instance.PlaySadAnim();
		}

		public void DoTriggerExitStuff(Collider2D col)
		{
			mm_Penguin penguin = col.GetComponent<mm_Penguin>();
			if(penguin == null)return;
			
			_rules.ResetStop();
		}
		
		void OnTriggerEnter2D(Collider2D col)
		{
			DoTriggerStuff(col);
		}

		
		void OnTriggerExit2D(Collider2D col)
		{
			if(_isWall)
			{
				DoTriggerExitStuff(col);
			}
		}
		
		void Update() {
			if(!Gameplay.Paused)
			{
				// With screenWidth 1136 and a speed of 0.5 this moves 568 units per second, so
				// crossing from 1136 to -1136 takes 4 seconds.
				transform.position += new Vector3(_rules.screenWidth * -_rules.CurrentSpeed * Time.deltaTime, 0, 0);

				if(transform.position.x < -_rules.screenWidth)
				{
					Destroy(gameObject);
				}
			}
		}
		
		/// <summary>
		/// Returns the index of the first active child, or 0 if none is active. That index selects
		/// the collision sound.
		/// </summary>
		int GetObstacleId()
		{
			for(int i = 0;i < obstacles.Length;i++)
			{
				if(obstacles[i].activeSelf)
				{
					return i;
				}
			}

			return 0;
		}
	}
}
