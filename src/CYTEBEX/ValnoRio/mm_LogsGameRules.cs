/*
 * Runs the logs game. Start makes sure a Gameplay context exists, using a test context if none
 * does. It then loads LogsGameParameters and caps logs on screen at maxLogsInBox before the base
 * start runs. Each unpaused gameplay tick adds time, and once timeBetweenSpawnLog has passed while
 * under the cap, a batch of logs spawns. The class also holds the state that the logs and the bear
 * share: logsOnScene, fireState with its previous value and timer, and bearLogs.
 */
using UnityEngine;
using Games.MashaBerries.Core;

using Project;
using CYTEBEX.ValnoRio;
using CYTEBEX.ValnoRio.Logs;

namespace CYTEBEX.ValnoRio {
	public class mm_LogsGameRules : mm_basicGameRules {
		#region OBJECTS
		[SerializeField]
		private GameObject fireObject;
		[SerializeField]
		private GameObject bearObject;
		[SerializeField]
		private GameObject[] logs;
        [SerializeField]
        private GameObject fireSprite;
		#endregion OBJECTS

		#region LOGICS
		[SerializeField]
		private float timeBetweenSpawnLog = 1f;
		[SerializeField]
		private int maxLogsOnScene = 15;
		public int logsOnScene;

		[HideInInspector]
		public int fireState = 1;
		[HideInInspector]
		public int previousFireState = 1;
		public float fireLogs;
		public float bearLogs;

		public BRITETIX_Timer fireTimer;

		private TextMesh fireCounter;
		private TextMesh bearCounter;

		private int timeLogCounter;
		private int goldLogCounter;
		
		private LogsGameParameters _gameSettings;

		private AnimatorInitializer mashaAnimation;

		public Animator fireAnimator;

        
		#endregion LOGICS
		
		public override void Awake() {
			base.Awake();
			
		}
		
		public override void Start() 
		{
            if (Project.Gameplay.Context == null)
				Project.Gameplay.Init(new Project.Examples.TestContext());
			
			_gameSettings = (LogsGameParameters)Gameplay.Context.Game.GetSpecificParams();

			maxLogsOnScene = _gameSettings.maxLogsInBox;
			base.Start();
			mashaAnimation = FindObjectOfType<AnimatorInitializer>();
		}
		
		/// <summary>
		/// Every 25th spawn is a time log, and a gold log comes once goldLogCounter reaches 30.
		/// When both are due, time wins and gold slips to the next spawn: spawn 150 is a time log
		/// and spawn 151 is gold. Other spawns are bad with probability badRatio / (badRatio +
		/// goodRatio); for example, 1 and 3 give about 25% bad logs.
		/// </summary>
		private void SpawnLog() {
			timeLogCounter++;
			goldLogCounter++;

			GameObject gObj = (GameObject)Instantiate(logs[Random.Range(0, logs.Length)], new Vector3(0, 150, 500), Quaternion.identity);
			
			if (timeLogCounter >= 25) {
				gObj.GetComponent<mm_Log>().InitializeLog(mm_Log.TLogType.time, fireObject.transform.position, bearObject.transform.position);
				timeLogCounter = 0;
			} else if (goldLogCounter >= 30) {
				gObj.GetComponent<mm_Log>().InitializeLog(mm_Log.TLogType.gold, fireObject.transform.position, bearObject.transform.position);
				goldLogCounter = 0;
			} else {
				float randomLog = _gameSettings.badRatio + _gameSettings.goodRatio;
				float predicate = Random.Range (0, randomLog);
				gObj.GetComponent<mm_Log>().InitializeLog(predicate <= _gameSettings.badRatio ? mm_Log.TLogType.bad : mm_Log.TLogType.good, fireObject.transform.position, bearObject.transform.position);
			}
		}

		public override void initialize()
		{
			base.initialize();
			logsOnScene = 0;
			fireLogs = 1;
			bearLogs = 0;

			// Scene objects named FireLogsCounter and BearLogsCounter with TextMesh components
			// must exist, or these lookups fail.
			fireCounter = GameObject.Find("FireLogsCounter").GetComponent<TextMesh>();
			bearCounter = GameObject.Find("BearLogsCounter").GetComponent<TextMesh>();
		}
		
		public override void gameplay() {
			if(!Gameplay.Paused)
			{
			SoundManager.Instance.PlaySound("heweing", false, true);
			// The timer keeps accumulating while the cap is reached, so a batch spawns as soon as
			// room frees up.
			actionTimer += Time.deltaTime;
			
			if (actionTimer > timeBetweenSpawnLog && logsOnScene < maxLogsOnScene) {
				actionTimer = 0f;

				// The batch size is a whole number from logsCountFrom to logsCountTo inclusive,
				// clipped to the free room. With a cap of 15, 13 logs present and a roll of 4,
				// only 2 spawn.
				int logsAmount = Random.Range(_gameSettings.logsCountFrom, _gameSettings.logsCountTo + 1);
				
				logsAmount = Mathf.Min(logsAmount, maxLogsOnScene - logsOnScene);
				
				for (int i=0; i<logsAmount; i++) {
					SpawnLog();
				}

			}
		 }
		}
	}
}
