/*
 * Runs bee spawning for a fixed 60-second round. Each gameplay tick counts actionTimer down. When
 * it expires, or when no bees are alive, spawnBee picks a random spline and asks newBee which
 * prefab to create. It then scales the bee's speed and raises its sprite sorting order. newBee
 * tries the time bee, then the boom bee, then the gold bee counter, and otherwise falls back to an
 * ordinary bee drawn by difficulty. Start fills _gameSettings from the gameplay context, creating
 * a test context if none exists, before base.Start runs.
 */
using System;
using Project;
using Project.Examples;
using UnityEngine;
using CYTEBEX.ValnoRio.Bees;
using Random = UnityEngine.Random;

namespace CYTEBEX.ValnoRio
{
    public class mm_BeesGameRules : mm_basicGameRules
    {
        [SerializeField]
        private GameObject[] bees;
        [SerializeField]
        private GameObject goldBee;
        [SerializeField]
        private GameObject timeBee;
        [SerializeField]
        private GameObject boomBee;

        public int beesNeedToBeKilledForTimeBee = 13;
        public float easySplineDuration = 10.5f;
        public float hardSplineDuration = 7f;
        public float easyBeeSpawnRate = 2f;
        public float hardBeeSpawnRate = 1f;
        public float maxDifficultyTime = 20f;

        /// <summary>
        /// Thresholds: from a reset, the 25th spawn yields a time bee (counter &gt;= 25) and the
        /// 36th yields a gold bee (counter &gt; 35), since spawnBee increments both counters before
        /// calling newBee.
        /// </summary>
        private int _goldBeeSpawnCount = 35;
        private int _timeBeeSpawnCount = 25;

        /// <summary>
        /// Recounted from the scene in spawnBee and decremented by each dying mm_beeTapper.
        /// </summary>
        public int aliveBees;
        public int boomBeesSpawn;

        /// <summary>
        /// Ranges from 0 to 1 and drives both the spawn interval and the ordinary-bee pool size.
        /// </summary>
        private float _difficulty;
        private int _beeLayerCounter;
        private int _goldBeeSpawnCounter;
        private int _timeBeeSpawnCounter;

        private int _beesKilledForTimeBee;
        private int _totalBees;
        private BeesGameParameters _gameSettings;

        public override float timeMax
        {
            get
            {
                return 60;
            }
        }
   
        public override void Awake()
        {
            base.Awake();

        }
        public override void Start()
        {
            if (Gameplay.Context == null)
            {
                Gameplay.Init(new TestContext());
            }
            _gameSettings = (BeesGameParameters) Gameplay.Context.Game.GetSpecificParams();
            base.Start();
        }

        public override void gameplay()
        {
            actionTimer -= Time.deltaTime;

            // Difficulty rises linearly over maxDifficultyTime seconds of gameTimer; for example,
            // 10 s of 20 gives 0.5.
            _difficulty = Mathf.Clamp(gameTimer/maxDifficultyTime, 0,1);
            // With no bees alive the timer is zeroed, so a bee spawns at once; this also makes the
            // first tick of a round spawn immediately.
            if (aliveBees == 0)
            {
                actionTimer = 0f;
            }
            if (actionTimer <= 0)
            {
                // The interval shrinks from easyBeeSpawnRate to hardBeeSpawnRate; with the
                // defaults 2 and 1 at difficulty 0.5 it is 1.5 s.
                actionTimer = Mathf.Lerp(easyBeeSpawnRate, hardBeeSpawnRate, _difficulty);
                spawnBee();
            }
        }

        public GameObject newBee()
        {
            // The time bee takes priority over every other kind when either its spawn counter or
            // its kill counter reaches its threshold, and both counters are reset. Like all bees,
            // it is created at y 9999 and placed by the spline spawnBee assigns.
            if (_timeBeeSpawnCounter >= _timeBeeSpawnCount || _beesKilledForTimeBee >= beesNeedToBeKilledForTimeBee)
            {
                _timeBeeSpawnCounter = 0;
                _beesKilledForTimeBee = 0;
                GameObject bee = (GameObject) Instantiate(timeBee, Vector3.up*9999, Quaternion.identity);
                HelperEffects.GetEffect(HelperEffects.EffectType.CLOCK_GLOW, bee.transform.GetChild(0).transform,
                    new Vector3(-8, -138, -10), 130f).SetSortingLayer("ActiveObjects");

                return bee;
            }
            // _totalBees is incremented in spawnBee after this check. With a gap of 10, the first
            // boom bee is the 11th spawn, and the boom bee then counts toward the next gap, so
            // after that one arrives every 10th spawn.
            if (_totalBees >= _gameSettings.dymaniteGap)
            {
                _totalBees = 0;
                boomBeesSpawn++;
                return (GameObject) Instantiate(boomBee, Vector3.up*9999, Quaternion.identity);
            }
            else
            {
                // A boom bee taking this spawn leaves the gold counter unreset, so the gold bee
                // then comes on the following spawn.
                if (_goldBeeSpawnCounter > _goldBeeSpawnCount)
                {
                    _goldBeeSpawnCounter = 0;
                    GameObject bee = (GameObject)Instantiate(goldBee, Vector3.up * 9999, Quaternion.identity);
                    HelperEffects.GetEffect(HelperEffects.EffectType.GOLDEN_GLOW, bee.transform,
                        new Vector3(0, -25, -10), 130f).SetSortingLayer("ActiveObjects");
                    return bee;
                }
                mm_ran randomer = GetComponent<mm_ran>();
                // The bound passed to mm_ran grows from 0 to its totalValue with difficulty; for
                // example, ceil(0.5 × 7) = 4 when totalValue is 7. The result indexes the bees
                // array.
                int beeNumber = randomer.getRandomRange(Mathf.CeilToInt(Mathf.Lerp(0, randomer.totalValue, _difficulty)));
                SoundManager.Instance.PlaySound("beeAppear", false, false, false, 1f);

                return (GameObject)Instantiate(bees[beeNumber], Vector3.up * 9999, Quaternion.identity);
            }
        }

        public void spawnBee()
        {
            // aliveBees is taken before the new bee exists, so it excludes the bee being spawned.
            var ttmp = FindObjectsOfType<mm_beeTapper>();
            aliveBees = ttmp.Length;
            _goldBeeSpawnCounter ++;
            _timeBeeSpawnCounter ++;
            mm_Splines splines = mm_Splines.inst;
            // The integer Random.Range excludes its upper bound, so any spline index is valid.
            int splineNumber = UnityEngine.Random.Range(0, splines.splines.Length);
            GameObject tmp = newBee();
        
            _totalBees++;
            tmp.GetComponent<SplineWalker>().spline = splines.splines[splineNumber];
            tmp.GetComponent<SplineWalker>().duration /= _gameSettings.speedMultipler;
            foreach (SpriteRenderer sp in tmp.GetComponentsInChildren<SpriteRenderer>())
            {
                // Each spawn adds 11 more to its sprites' sorting orders than the previous bee did
                // (the third bee gets +22). Newer bees draw above older ones while each bee's own
                // relative orders are kept.
                sp.sortingOrder += _beeLayerCounter * 11;
            }          
            _beeLayerCounter++;
        }

        /// <summary>
        /// Resets only the alive count and the time and gold counters; _totalBees, boomBeesSpawn
        /// and _beeLayerCounter carry over.
        /// </summary>
        public override void initialize()
        {
            aliveBees = 0;
            _goldBeeSpawnCounter = 0;
            _timeBeeSpawnCounter = 0;
            _beesKilledForTimeBee = 0;
        }

        /// <summary>
        /// Called by a dying tnt bee. The clamp matters because a tnt bee's OnDestroy may already
        /// have set the count to 0.
        /// </summary>
        public void BoomBeeKilled()
        {
            boomBeesSpawn--;
            if (boomBeesSpawn < 0)
                boomBeesSpawn = 0;
        }
    }
}
