/*
 * Runs the river minigame on top of the basic rules. Each gameplay frame eases the bear's speed
 * back toward normal, advances the river position, spawns a river object after every spawnDistMax
 * of travel, and scrolls all layers to match. Vertical swipes move the bear between lane
 * coordinates. Three timers with random delays taken from the game parameters decide when a spawn
 * becomes a speed, clock or candy bonus instead of an animal or obstacle. Start must run before
 * any spawn, because it reads the parameters and finds the bear.
 */
using UnityEngine;
using CYTEBEX.ValnoRio;
using Games.MashaBerries.Core;
using Games.River;
using Project;
using TouchScript.Gestures;

namespace CYTEBEX.ValnoRio {
	/**
	 * Наследует базовые правила, добавляя свое
	 */
	public class mm_riverGameRules : mm_basicGameRules {
		
		// coordinates of lanes
		[Header("Другое")]
		public float[] lanes;
		/// <summary>
		/// Index into lanes; SwitchLane keeps it between 0 and lanes.Length - 1.
		/// </summary>
		public int lane = 1;
		/// <summary>
		/// Vertical drag accumulated since the last touch began; a downward drag makes it positive
		/// and lowers the lane index.
		/// </summary>
		public float delta;
		/// <summary>
		/// River distance between spawns, in the same units as the speed values.
		/// </summary>
		public float spawnDistMax = 0.5f;

		/// <summary>
		/// A value of -1 means nothing has been spawned yet, so the first spawn may use any lane.
		/// </summary>
		public int previousLane = -1;

		public GameObject riverObject;
		public AudioClip[] switchLanes;
		public AudioClip[] hitObstacle;
		public AudioClip[] getHoney;
		public AudioClip[] getTime;
		public AudioClip[] getLaundry;

		[Header("Скорость")][SerializeField]
		float minBearSpeed = 0.1f;
		[SerializeField]
		float normalBearSpeed = 0.4f;
		[SerializeField]
		float maxBearSpeed = 0.6f;
		[SerializeField]
		float restoreNormalSpeedTime = 3;

		/// <summary>
		/// When each timer is ready, the next spawn becomes its bonus, and the timer is restarted
		/// with a new random delay.
		/// </summary>
		BRITETIX_Timer _speedBonusTimer = new BRITETIX_Timer();
		BRITETIX_Timer _clockBonusTimer = new BRITETIX_Timer();
		BRITETIX_Timer _candyBonusTimer = new BRITETIX_Timer();

		bool _firstSquirrel = true;
		bool _firstHare = true;
		bool _firstHedge = true;

		float obstacleTimeMin = 11f;
		float obstacleTimeMax = 13f;

		// audio
		public AudioClip NormalSwim;
		public AudioClip SlowSwim;
		public AudioClip FastSwim;
		public AudioClip NormalToFast;
		public AudioClip NormalToSlow;
		public AudioClip SlowToNormal;
		public AudioClip FastToNormal;
		public AudioClip BonusTime;
		public AudioClip BonusGold;
		public AudioClip ObstacleSound;
		public AudioClip CollectItemSound;

		/// <summary>
		/// Static, so it outlives this instance; Awake clears it for each new game.
		/// </summary>
		public static bool isRightClickZone = false;

		public int bonusSpawn;
		public int maxBonusSpawn = 40;

		public AudioSource SwimSound;
		
		mm_scrollableLayer _backgroundTile;
		mm_Bear _bear;
		float _lastSpawnPos;
		float _currentPos;
		float _currentSpeed;
		float _currentAcceleration;

		public float CurrentSpeed { get { return _currentSpeed; } }

		RiverGameParameters _gameSettings;

		int spawnedItemsCount;

		public override void Awake() {
			base.Awake();
			isRightClickZone = false;

			_currentPos = 0;
			// Starting at spawnDistMax delays the first spawn until the river has moved twice that
			// distance.
			_lastSpawnPos = spawnDistMax;
		}

		public override void Start() {
			base.Start();
			// The game's specific parameters must be a RiverGameParameters, or this cast throws.
			_gameSettings = (RiverGameParameters) Project.Gameplay.Context.Game.GetSpecificParams();
			_speedBonusTimer.Wait(UnityEngine.Random.Range(_gameSettings.boostDelayFrom, _gameSettings.boostDelayTo));
			_clockBonusTimer.Wait(UnityEngine.Random.Range(_gameSettings.timeDelayFrom, _gameSettings.timeDelayTo));
			_candyBonusTimer.Wait(UnityEngine.Random.Range(_gameSettings.candyDelayFrom, _gameSettings.candyDelayTo));

			_bear = FindObjectOfType<mm_Bear>();
			// Requires _bear, so it must follow FindObjectOfType; it puts the bear on the lane set
			// in the inspector.
			SwitchLane(lane, false);

			_currentSpeed = _gameSettings.speed;
			normalBearSpeed = _gameSettings.speed;
			// For example, a speed of 0.4 and a boostMultipler of 1.5 give a maximum of 0.6.
			maxBearSpeed = _gameSettings.speed * _gameSettings.boostMultipler;
			restoreNormalSpeedTime = _gameSettings.boostTime;
		}

		public override void OnEnable() {
			base.OnEnable();
			TouchScript.TouchManager.Instance.TouchesBegan += HandleTouchesBegan;
			TouchScript.TouchManager.Instance.TouchesMoved += HandleTouchesMoved;
			TouchScript.TouchManager.Instance.TouchesEnded += HandleTouchesEnded;
			// Cancelled touches are routed to the end handler, so a cancelled swipe can still
			// change lanes.
			TouchScript.TouchManager.Instance.TouchesCancelled += HandleTouchesEnded;
		}
		public override void OnDisable() {
			base.OnDisable();
			// TouchManager may already be gone while the scene is being torn down, so the
			// unsubscribe is skipped then.
			if (TouchScript.TouchManager.Instance != null) {
				TouchScript.TouchManager.Instance.TouchesBegan -= HandleTouchesBegan;
				TouchScript.TouchManager.Instance.TouchesMoved -= HandleTouchesMoved;
				TouchScript.TouchManager.Instance.TouchesEnded -= HandleTouchesEnded;
				TouchScript.TouchManager.Instance.TouchesCancelled -= HandleTouchesEnded;
			}
		}

		void HandleTouchesBegan(object sender, TouchScript.TouchEventArgs e) {
			delta = 0;
		}
		void HandleTouchesEnded(object sender, TouchScript.TouchEventArgs e) {
			// Only drags longer than 10 units count as swipes; each swipe moves one lane at most,
			// whatever its length. Shorter drags are treated as taps on the river.
			if (Mathf.Abs(delta) > 10) {
				if (delta > 10) lane--;
				if (delta < -10) lane++;
				SwitchLane(lane);
			} else {//Обработка клика по реке

				if (isRightClickZone) {
					isRightClickZone = false;
					Debug.Log("SOUND TRIGGER - Тап не туда");
				}
			}
		}
		/**
		 * Переключает линию, если возможно ( 0 <= lane < lanes.Length)
		 */
		public void SwitchLane(int flane, bool useSound = true) {
			// Out-of-range requests stay at the edge: asking for -1 keeps lane 0, so the bear does
			// not move.
			lane = Mathf.Clamp(flane, 0, lanes.Length - 1);
			_bear.MoveToLane(lanes[lane]);
		}

		public void MoveDown() {
			SwitchLane(lane - 1);
        }

		public void MoveUp() {
			SwitchLane(lane + 1);
		}

		public override void reset() {
			base.reset();
			
			// Reset re-rolls all three bonus timers and clears the spawn state, but the river
			// position keeps its value.
			_speedBonusTimer.Wait(UnityEngine.Random.Range(_gameSettings.boostDelayFrom, _gameSettings.boostDelayTo));
			_clockBonusTimer.Wait(UnityEngine.Random.Range(_gameSettings.timeDelayFrom, _gameSettings.timeDelayTo));
			_candyBonusTimer.Wait(UnityEngine.Random.Range(_gameSettings.candyDelayFrom, _gameSettings.candyDelayTo));
			_lastSpawnPos = 0;

			bonusSpawn = 0;

			previousLane = -1;
		}

		void HandleTouchesMoved(object sender, TouchScript.TouchEventArgs e) {
			delta += e.Touches[0].PreviousPosition.y - e.Touches[0].Position.y;
		}

			
		void UpdateSpeedAndPos(float deltaTime) {
			// A maximum speed of 1 limits how fast the speed can change; after a boost or a
			// slowdown the speed settles toward normal over about restoreNormalSpeedTime seconds.
			_currentSpeed = Mathf.SmoothDamp(_currentSpeed, normalBearSpeed, ref _currentAcceleration, restoreNormalSpeedTime, 1, deltaTime);
			_currentPos += _currentSpeed * deltaTime;
		}

		void SpawnObjectIfNeeded(float deltaTime) {	
			// For example, with spawnDistMax 0.5 and speed 0.4, an object spawns about every 1.25
			// seconds.
			if (_currentPos - _lastSpawnPos > spawnDistMax) {
				_lastSpawnPos = _currentPos;
				bonusSpawn++;
				SpawnRiverObject();
			}
		}

		public override void gameplay() {
			// When the game is not playing, the position, spawning and scrolling all freeze.
			if (!Project.Gameplay.IsPlaying)
				return;

			float deltaTime = Time.deltaTime;

			UpdateSpeedAndPos(deltaTime);
			SpawnObjectIfNeeded(deltaTime);
			// Negated because the layers scroll left as the river moves forward.
			mm_scrollableLayer.UpdateLayers(-_currentPos);
		}

		public void Accelerate() {
			_currentSpeed = maxBearSpeed;
		}

		public void Decelerate() {
			_currentSpeed = minBearSpeed;
		}

		void SpawnRiverObject() {
			spawnedItemsCount++;

			int riverType;

			var obsRatio = _gameSettings.animalsRatio + _gameSettings.obstaclesRatio;
			// The chance of laundry is animalsRatio / (animalsRatio + obstaclesRatio); ratios of 3
			// and 1 give about 75% animals and 25% obstacles.
			if (Random.Range(0f, obsRatio) <= _gameSettings.animalsRatio) riverType = 0;
			else riverType = 3;

			// Later checks win: candy overrides clock, and clock overrides speed. Every timer that
			// is ready is restarted, even when another bonus takes the spawn.
			if (_speedBonusTimer.IfReady()) {
				_speedBonusTimer.Wait(UnityEngine.Random.Range(_gameSettings.boostDelayFrom, _gameSettings.boostDelayTo));
				riverType = 4;
			}
			if (_clockBonusTimer.IfReady()) {
				_clockBonusTimer.Wait(UnityEngine.Random.Range(_gameSettings.timeDelayFrom, _gameSettings.timeDelayTo));
				riverType = 1;
				// озвучка появления часов
				SoundManager.Instance.PlaySound("clock_appear");
			}
			if (_candyBonusTimer.IfReady()) {
				_candyBonusTimer.Wait(UnityEngine.Random.Range(_gameSettings.candyDelayFrom, _gameSettings.candyDelayTo));
				riverType = 2;
			}
			if (spawnedItemsCount == 25) {
				spawnedItemsCount = 0;
			}


			// A repeat of the previous lane is shifted by ±1 with wraparound; with 3 lanes, a
			// repeat of lane 2 shifted by +1 becomes 0. With a single lane the shift wraps back to
			// 0, so the lane repeats.
			int currentLane = UnityEngine.Random.Range(0, lanes.Length);
			if (currentLane == previousLane)
				currentLane += UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1;
			if (currentLane < 0) currentLane = lanes.Length - 1;
			if (currentLane > lanes.Length - 1) currentLane = 0;
			
			previousLane = currentLane;

			var obj = (GameObject)Instantiate(riverObject);
			var tr = obj.transform;
			// The object appears just past the right edge at the lane's y coordinate;
			// mm_riverObject then moves it left.
			tr.position = new Vector3(Screen.width + 1.2f, lanes[currentLane], 0);

			var riverOb = obj.GetComponent<mm_riverObject>();
			// Relies on the enum order: 0 laundry, 1 time, 2 honey, 3 obstacle, 4 speedBonus.
			riverOb.Init((mm_riverObject.TRiverObjectType)riverType);
			// Each animal kind gets its introduction sound only the first time it spawns for this
			// rules instance.
			switch (riverOb.CurrentLaundryIndex) {
			case 1:
				if (_firstHare) {
					SoundManager.Instance.PlaySound("firstHare");
					_firstHare = false;
				}
				break;
			case 2:
				if (_firstSquirrel) {
					SoundManager.Instance.PlaySound("fistSquirrel");
					_firstSquirrel = false;
				}
				break;
			case 3:
				if (_firstHedge) {
					SoundManager.Instance.PlaySound("firstHedge");
					_firstHedge = false;
				}
				break;
			}

		}
	}
}
