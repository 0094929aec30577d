/*
 * Drives the airplane runner. While playing, each gameplay tick advances mm_AppleCounters, eases
 * the scroll speed toward a target, spawns obstacles and apples at x = screenWidth, and scrolls
 * the layers by minus the travelled distance. initialize must run before gameplay, because it
 * loads gameSettings from the game context and resets the timers, position and speed. Obstacles
 * and other callers change speed through ApplyBoost, Accelerate, Decelerate and Stop. A full stop
 * freezes UpdateSpeed until ResetStop.
 */
using UnityEngine;
using System.Collections;
using System;

using Project;
using CYTEBEX.ValnoRio.Plane;

namespace CYTEBEX.ValnoRio {
	public class mm_AirplaneGameRules : mm_basicGameRules {
		#region OBJECTS
		[SerializeField]
		[Header("Объекты")]
		private GameObject appleObject;
		[SerializeField]
		private GameObject[] appleSets;
		
		[SerializeField]
		private GameObject obstacleObject;
		#endregion OBJECTS
		
		#region GAME_SETTINGS
		public PlaneGameParameters gameSettings;

		[SerializeField]
		float distanceBetweenApples = 0.1f;

		[SerializeField]
		[Header("Скорость")]
		float maxSpeed = 0.5f;

		[SerializeField]
		float minSpeed;

		[SerializeField]
		float accelerationTime = 2;

		float _obstacleTimer;
		float _setsTimer;
		public int screenWidth = 1136;

		float _dir;
		float _boostTimer;
		bool _isBoosted;
		bool _isStoped;
		float _applyBoost = 1;

		int _dirCounter;

		float _currentAppleLevel;

		float _lastSpawnPos = 0;

		int _skipCount;

		float _currentPos;
		float _currentSpeed;
		float _currentAcceleration;

		public float CurrentSpeed { get { return _currentSpeed;} }
		#endregion
		
		public override void Awake() {
			base.Awake();
		}

		public override void Start()
		{
			base.Start();
			StartCoroutine(planeHider());
		}
		
		/// <summary>
		/// Yields frame by frame until TouchManager reports at least one touch, then ends without
		/// any further action.
		/// </summary>
		IEnumerator planeHider()
		{
			while (TouchScript.TouchManager.Instance.NumberOfTouches <= 0) {
                yield return 0;
            }

			yield return null;
		}
		
		public override void initialize() {
			base.initialize();

			gameSettings = (PlaneGameParameters)Gameplay.Context.Game.GetSpecificParams();

			_obstacleTimer = 0;
			_setsTimer = 0;
			_currentPos = 0;
			_currentSpeed = 0;

			mm_AppleCounters.Init(gameSettings);
		}
		
		public override void gameplay() {
			if (Gameplay.IsPlaying)
			{
				mm_AppleCounters.Tick();
				
				UpdateSpeed();
				
				SpawnObstacle();
				SpawnObject();
				mm_scrollableLayer.UpdateLayers(-_currentPos);
			}
		}
		
		/// <summary>
		/// The target is maxSpeed × speedMultiplier × _applyBoost: with 0.5, 2 and a boost of 1.5
		/// the target is 1.5. SmoothDamp eases toward it over about accelerationTime seconds, and
		/// its max-speed argument of 1 caps the change at 1 unit per second. _currentPos integrates
		/// the speed and feeds both layer scrolling and apple spacing.
		/// </summary>
		void UpdateSpeed()
		{
			if(_isStoped)
				return;
			
			if(_isBoosted)
			{
				_boostTimer -= Time.deltaTime;
				if(_boostTimer <= 0)
				{
					ResetBoost();
				}
			}

			// After a boost expires, _applyBoost is 1 again, so this line eases the speed back
			// down instead of dropping it.
			_currentSpeed = Mathf.SmoothDamp(_currentSpeed, maxSpeed * gameSettings.speedMultiplier * _applyBoost, ref _currentAcceleration, accelerationTime, 1, Time.deltaTime);

			_currentPos += _currentSpeed * Time.deltaTime;
		}
		
		/// <summary>
		/// Jumps straight to the boosted speed instead of easing up to it. A call made while
		/// already boosted is ignored, so it does not extend boostTime.
		/// </summary>
		public void ApplyBoost()
		{
			if(!_isBoosted)
			{
				_isBoosted = true;
				_boostTimer = gameSettings.boostTime;
				_applyBoost = gameSettings.boost;

				_currentSpeed = maxSpeed * gameSettings.speedMultiplier * _applyBoost;
			}
		}
		
		public void ResetBoost()
		{
			if(_isBoosted)
			{
				_isBoosted = false;
				_applyBoost = 1;
			}
		}
		
		/// <summary>
		/// _obstacleTimer is 0 after initialize, so the first obstacle appears on the first tick.
		/// Each later delay is a random float between obstacleTimerFrom and obstacleTimerTo.
		/// </summary>
		public void SpawnObstacle()
		{
			_obstacleTimer -= Time.deltaTime;
			if(_obstacleTimer <= 0)
			{
				UnityEngine.Object.Instantiate(obstacleObject, new Vector3(screenWidth, 0, 0), Quaternion.identity);
				_obstacleTimer = UnityEngine.Random.Range(gameSettings.obstacleTimerFrom, gameSettings.obstacleTimerTo);
			}
		}
		
		/// <summary>
		/// An apple slot opens each time _currentPos gets more than distanceBetweenApples past the
		/// last slot. A slot produces one of three things: a skipped gap, a whole random set once
		/// more than 5 seconds have passed since the last set, or a single apple at a height that
		/// wanders and bounces between levels -5 and 5.
		/// </summary>
		public void SpawnObject()
		{
			_setsTimer += Time.deltaTime;
			
			// Every five placed apples the step is re-rolled to -1, 0 or +1 times 10 ×
			// distanceBetweenApples; the default 0.1 gives steps of one level. _dir starts at 0,
			// so the first five apples are level.
			if(_dirCounter >= 5)
			{
				_dir = (10 * distanceBetweenApples) * (UnityEngine.Random.Range(0,3) - 1);
				_dirCounter = 0;
			}

			if (_currentPos - _lastSpawnPos > distanceBetweenApples) {
				_lastSpawnPos = _currentPos;

				if (_skipCount > 0) {
					// A skipped slot places nothing and restarts the chain at a random whole level
					// from -5 to 5.
					_currentAppleLevel = UnityEngine.Random.Range (-5, 5+1);
					_skipCount --;
				}
				else {
					if(_setsTimer > 5)
					{
						_setsTimer = 0f;
						UnityEngine.Object.Instantiate(appleSets[UnityEngine.Random.Range(0, appleSets.Length)], new Vector3(screenWidth, UnityEngine.Random.Range(-100, 100), 0), Quaternion.identity);
					}
					else
					{
						_dirCounter++;
						_currentAppleLevel += _dir;
						
						// The clamp also reflects the direction. At level 5 with a step of +1, the
						// next value 6 is clamped to 5 and the step turns to -1.
						if(_currentAppleLevel < -5)
						{
							_currentAppleLevel = -5;
							if(_dir < 0)
							{
								_dir = -_dir;
							}
						}
						if(_currentAppleLevel > 5)
						{
							_currentAppleLevel = 5;
							if(_dir > 0)
							{
								_dir = -_dir;
							}
						}

						mm_AppleCounters.appleCounterClock++;
						mm_AppleCounters.appleCounterGold++;
						
						gameTimer = 0;
						// Each level is 55 units of height, so levels -5..5 span y from -275 to
						// 275.
						UnityEngine.Object.Instantiate(appleObject, new Vector3(screenWidth, _currentAppleLevel * 55, 0), Quaternion.identity);
					}
				}
			}
		}
		
		/// <summary>
		/// Queues count apple-free slots for SpawnObject. Zero or negative counts are ignored.
		/// </summary>
		public void SkipAmount(int count)
		{
			if(count > 0)
			{
				_skipCount += count;
			}
		}
		
		public void Accelerate()
		{
			_currentSpeed = maxSpeed * gameSettings.speedMultiplier;
		}
		
		/// <summary>
		/// Wall obstacles pass true. That zeroes the speed and freezes UpdateSpeed until ResetStop.
		/// Otherwise the speed drops to minSpeed and SmoothDamp ramps it back up.
		/// </summary>
		public void Decelerate(bool fullStop)
		{
			if(!fullStop)
			{
				_currentSpeed = minSpeed;
			}
			else
			{
				_currentSpeed = 0;
				_isStoped = true;
			}
		}

		public void ResetStop()
		{
			_isStoped = false;
		}

		public void Stop()
		{
			_currentSpeed = 0;
			_isStoped = true;
		}
	}
}
