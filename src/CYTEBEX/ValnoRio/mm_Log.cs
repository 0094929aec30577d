/*
 * A falling log in the logs game that the player flicks toward the fire on the left or the bear on
 * the right. The spawner calls InitializeLog right after instantiating, before Start runs, to set
 * the log's type, reward and targets. Start tilts and scales the log, gives it an impulse of
 * fallSpeed, increments the rules' logsOnScene and subscribes touch handlers that accumulate a
 * swipe vector. Update steers a flicked log, resolves it when it leaves the play box, and advances
 * the fire state shared on the rules object. While paused it freezes the body.
 */
using UnityEngine;
using Games.MashaBerries.Core;
using Project;
using TouchScript.Gestures;
using TouchScript;

using CYTEBEX.ValnoRio.Logs;

namespace CYTEBEX.ValnoRio {
	public class mm_Log : mm_basicTapObject {
		
		public enum TLogType {
			good,
			bad,
			time,
			gold
		}
		
		public GameObject[] logObjects;
		public TLogType logType;
		public int reward;
		public int timeModifier;
		private mm_LogsGameRules game;
		private FlickGesture flick;
		
		public Vector2 swipe = Vector2.zero;
		public Vector2 lastSwipe = Vector2.zero;

		public bool alterDirection = false;
		public Vector2 curPos;
		public bool flyAway = false;
		
		/// <summary>
		/// The fall direction is straight down rotated by a random angle within ±fallAngle degrees.
		/// </summary>
		private float fallAngle = 40;
		public Vector2 fallDirection;
		public float fallSpeed;
		
		private LogsGameParameters _gameSettings;
		
		private Vector3 _firePosition;
		private Vector3 _bearPosition;

		void Start() {
			fallDirection = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-fallAngle, fallAngle)) * new Vector3(0, -1, 0);
			transform.localScale = Vector3.one * (UnityEngine.Random.Range(70f, 100f) / 100f);
            flyAway = false;
			_gameSettings = (LogsGameParameters)Gameplay.Context.Game.GetSpecificParams();
			rigidbody2D.AddForce(fallDirection * _gameSettings.fallSpeed, ForceMode2D.Impulse);
			game = (mm_LogsGameRules)mm_basicGameRules.inst;
			game.logsOnScene++;

			GetComponent<MetaGesture>().TouchBegan += new System.EventHandler<MetaGestureEventArgs>(this.HandleTouchBegan);
			GetComponent<MetaGesture>().TouchMoved += new System.EventHandler<MetaGestureEventArgs>(this.HandleTouchMoved);
			GetComponent<MetaGesture>().TouchEnded += new System.EventHandler<MetaGestureEventArgs>(this.HandleTouchEnded);
			GetComponent<MetaGesture>().TouchCancelled += new System.EventHandler<MetaGestureEventArgs>(this.HandleTouchEnded);
		}

        /// <summary>
        /// Ensures a touch sequence begins only once, until its end is handled.
        /// </summary>
        bool taped = false;
        private void HandleTouchEnded(object sender, MetaGestureEventArgs e)
        {
            if (!Gameplay.Paused && TouchManager.Instance.NumberOfTouches == 1 && !flyAway && taped)
            {
                taped = false;
                // On release, a drag whose accumulated swipe is shorter than 20 is discarded.
                if (swipe.magnitude < 20)
                    swipe = Vector3.zero;
            }
        }

        private void HandleTouchMoved(object sender, MetaGestureEventArgs e)
        {
            if (!Gameplay.Paused && TouchManager.Instance.NumberOfTouches == 1)
            {
                // Screen deltas are scaled by 3.5% of the screen width. On a 1136-pixel screen a
                // 1-pixel drag adds about 40, well past the threshold of 10 that Update checks.
                swipe += (e.Touch.Position - e.Touch.PreviousPosition) * (Screen.width * 0.035f);
            }
        }

        private void HandleTouchBegan(object sender, MetaGestureEventArgs e)
        {
            if (!Gameplay.Paused && TouchManager.Instance.NumberOfTouches >= 1 && !taped)
            {
                taped = true;
                swipe = Vector2.zero;
                IdleCounter.Instance.OnTap();
            }
        }

		void HandleStateChanged(object sender, GestureStateChangeEventArgs e) 
		{
			if (e.State == Gesture.GestureState.Recognized)
				tapAction();
		}
		
		
		/// <summary>
		/// Sets the reward and the time change by type. Good gives 10 points. Bad gives 10 points
		/// when burned and -5 seconds when handed to the bear. Gold gives 50 points. Time gives +5
		/// seconds. logObjects is shown by enum index, so its order must be good, bad, time, gold.
		/// </summary>
		public void InitializeLog(TLogType flogType, Vector3 firePosition, Vector3 bearPosition) {
			logType = flogType;
			
			_firePosition = firePosition;
			_bearPosition = bearPosition;
			
			switch (logType) {
			case TLogType.good:
				reward = 10;
				timeModifier = 0;
				SoundManager.Instance.PlaySound("goodFalls", false, true);
				break;
			case TLogType.bad:
				reward = 10;
				timeModifier = -5;
				SoundManager.Instance.PlaySound("badFalls", false, true);
				break;
			case TLogType.gold:
				reward = 50;
				timeModifier = 0;
                HelperEffects.GetEffect(HelperEffects.EffectType.GOLDEN_GLOW, transform, new Vector3(0, 0, 1), 150).SetSortingLayer(GetComponentInChildren<SpriteRenderer>().renderer.sortingLayerName);
				break;
			case TLogType.time:
				SoundManager.Instance.PlaySound("clock_appear");
				reward = 0;
				timeModifier = 5;
                HelperEffects.GetEffect(HelperEffects.EffectType.CLOCK_GLOW, transform, new Vector3(0, 0, 1), 150).SetSortingLayer(GetComponentInChildren<SpriteRenderer>().renderer.sortingLayerName);
				break;
			}
			for (int i = 0; i < logObjects.Length; i++) {
				logObjects[i].SetActive(i == (int) logType);
			}
		}

		public override void tapAction() {
			if (!Gameplay.Paused)
            {
                IdleCounter.Instance.OnTap();
            }
		}
		
		/// <summary>
		/// fgoodSide is true for the bear side (x &gt; 0). Bad logs score only in the fire, where
		/// each one raises fireState by one up to 5. Good logs score only at the bear, and every
		/// sixth one adds a 50-point bonus. Gold and time logs pay out only on the bear side. Every
		/// path decrements logsOnScene before the log is destroyed.
		/// </summary>
		void DestroyAction(bool fgoodSide) {
			switch (logType) {
			case TLogType.bad:
				if (!fgoodSide) {
					SoundManager.Instance.PlaySound("badToFire");
					mm_basicGameRules.inst.applyScoreChange(reward, Vector3.up*250);
					if (game.fireState != 5) {
						game.fireState++;
						if (game.fireState > 5) game.fireState = 1;
					}
				} else {
					SoundManager.Instance.PlaySound("badToBear");
					mm_basicGameRules.inst.applyTimeChange(timeModifier, new Vector3(-350, 250, 0));
					MashaNewAnimator.Instance.PlaySadAnim();
				}
				break;
			case TLogType.good:
				if (fgoodSide) {
					SoundManager.Instance.PlaySound("goodToBear");
					mm_basicGameRules.inst.applyScoreChange(reward, Vector3.up*250);
					game.bearLogs ++;
					if (game.bearLogs % 6 == 0) {
						MashaNewAnimator.Instance.PlayFunnyAnim();
						game.applyScoreChange(50, new Vector3(0, 0, 0));
					}
				} else {
					SoundManager.Instance.PlaySound("goodToFire");
					MashaNewAnimator.Instance.PlaySadAnim();
				}
				break;
			case TLogType.gold:
				if (fgoodSide) {
					SoundManager.Instance.PlaySound("goldenLogCollected");
					mm_basicGameRules.inst.applyScoreChange(reward, Vector3.up*250);
					HelperEffects.GetEffect(HelperEffects.EffectType.TAP_GOLDEN, transform.parent, transform.position, 150).Destroy(1.5f);
				}
				break;
			case TLogType.time:
				if (fgoodSide) {
					SoundManager.Instance.PlaySound("clockCandy_taken");
					mm_basicGameRules.inst.applyTimeChange(timeModifier, new Vector3(-350, 250, 0));
					HelperEffects.GetEffect(HelperEffects.EffectType.TAP_CLOCK, transform.parent, transform.position, 150).Destroy(1.5f);
				}
				break;
			}

			game.logsOnScene--;
			Destroy(gameObject);
			this.enabled = false;
		}
		
		void Update() {
		
			if(!Gameplay.Paused)
			{
					// The fire state lives on the rules object, so the first log to update after a
					// change plays the transition and records it; the other logs then see no
					// difference. These checks run only while at least one log exists.
					if (game.previousFireState != game.fireState) {
						ChangeFireState(game.fireState);
						game.previousFireState = game.fireState;
					}

					// When the decay timer fires, the fire drops one state, never below 1.
					// ChangeFireState then sets the next timer. Left alone, state 5 falls to 1 in
					// 2+2+4+4 = 12 seconds.
					if (game.fireTimer != null && game.fireTimer.IfReady()) {
						game.fireState--;
						if (game.fireState < 1) {
							game.fireState = 1;
						}
						game.fireTimer = null;
					}

					// Resuming after a pause turns physics back on and re-applies the velocity
					// stored while paused as an impulse.
					if (rigidbody2D.isKinematic) {
						rigidbody2D.isKinematic = false;
					}

					if(savedVel != Vector2.zero) {
						rigidbody2D.AddForce(savedVel, ForceMode2D.Impulse);
						savedVel = Vector2.zero;
					}

					// A swipe of 10 or more moves the log to flyAwayLayer. It is then pushed
					// toward the fire if the swipe points left or straight up or down (x ≤ 0), and
					// toward the bear otherwise.
					if (swipe.magnitude >= 10 && !flyAway) {
						flyAway = true;
						gameObject.layer = LayerMask.NameToLayer("flyAwayLayer");
					}
					if (flyAway) {
						// The swipe is replaced by a 300-long vector toward the target. Because
						// that length stays above 10, this branch runs again on every later frame,
						// so the log keeps being pushed and re-aimed from its current position.
						flyAway = false;
						if (swipe.x <= 0)
							swipe = (_firePosition - transform.position).normalized * 300;
						else
							swipe = (_bearPosition - transform.position).normalized * 300;

						rigidbody2D.AddForce(swipe * Gameplay.Context.Time.DeltaTime * 3600);
						lastSwipe = swipe;
					}
					if (alterDirection && !flyAway) {
						Vector2 dir = curPos - new Vector2(transform.position.x, transform.position.y);
						rigidbody2D.AddForce(dir * Gameplay.Context.Time.DeltaTime * 3600);
					}
			
					// Leaving the box at x ±400 or y ±600 resolves the log by the half it is in.
					// Exiting at (-401, 0) or through the top with x ≤ 0 both count as the fire
					// side.
					if ((transform.position.x < -400) || (transform.position.x > 400) || (transform.position.y < -600) || (transform.position.y > 600))
					{
							DestroyAction((transform.position.x > 0));
					}
			} else 
			{
					// Only the first paused frame stores the velocity; later frames leave it
					// untouched.
					if(savedVel == Vector2.zero)
					{
							savedVel = rigidbody2D.velocity;
					}
				if(!rigidbody2D.isKinematic)
				{
							rigidbody2D.isKinematic = true;
				}
			}
		}

		Vector2 savedVel = Vector2.zero;

		/// <summary>
		/// States 2–5 start a decay timer of 4, 4, 2 and 2 seconds. State 1 plays the sad animation
		/// and sets no timer, so decay stops there. State 5 also plays the funny animation.
		/// </summary>
		void ChangeFireState(int state) {
			switch (state) {
			case 1:
				MashaNewAnimator.Instance.PlaySadAnim();
				game.fireAnimator.SetTrigger("state_01");
				break;
			case 2:
				game.fireTimer = new BRITETIX_Timer().Wait(4);
				game.fireAnimator.SetTrigger("state_02");
				break;
			case 3:
				game.fireTimer = new BRITETIX_Timer().Wait(4);
				game.fireAnimator.SetTrigger("state_03");
				break;
			case 4:
				game.fireTimer = new BRITETIX_Timer().Wait(2);
				game.fireAnimator.SetTrigger("state_04");
				break;
			case 5:
				MashaNewAnimator.Instance.PlayFunnyAnim();
				game.fireTimer = new BRITETIX_Timer().Wait(2);
				game.fireAnimator.SetTrigger("state_05");
				break;
			default:
				break;
			}
		}
	}
}
