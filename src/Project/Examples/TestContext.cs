/*
 * Minimal IGameplayContext for examples, where a 60-unit timer and a running score are the only
 * live state. Items, completion, star thresholds and records return fixed values, and two methods
 * only log. Update advances the timer, and Reset clears the score and restarts the timer.
 */
using Project;

namespace Project.Examples
{
    public class TestContext : IGameplayContext
    {
        private Game _game;
        private MGTime _time;
        private int _score;
        /// <summary>
        /// Changed only through the Stars setter; Reset leaves it untouched.
        /// </summary>
        private int _stars;
        /// <summary>
        /// Result and PrevResult both return this one object.
        /// </summary>
        private GameResult _result = new GameResult();

        public TestContext()
        {
            _game = Game.CreateInstance<Game>();
            _game.name = "unknown";
            _time = new MGTime();
            _time.SetLimit(60);
            _score = 0;
        }

        public void Update(float baseDeltaTime)
        {
            _time.Update(baseDeltaTime);
        }

        public void Reset()
        {
            _score = 0;
            // The limit is set again after Reset, matching the constructor's 60.
            _time.Reset().SetLimit(60f);
        }

        public void AddScore(int value)
        {
            // Plain int addition with no check, so negative values lower the score.
            _score +=value ;
        }

        public void CollectItem(string itemId, int amount = 1)
        {
            UnityEngine.Debug.Log("Collected item:"+itemId+"  amount: "+amount);
        }

        public int GetItemCount(string itemId)
        {
            return 0;
        }

        public bool NewRecordReached()
        {
            return false;
        }

        public void FixResults()
        {
            UnityEngine.Debug.Log("Fix results");
        }

        public float GetCompletion()
        {
            return 0f;
        }

        public int GetStarScore(int starNum)
        {
            return 0;
        }

        public int GetReachedStars()
        {
            // Returns whatever Stars last set, 0 by default.
            return _stars;
        }

        public DifficultyMode Difficulty
        {
            get { return DifficultyMode.Normal; }
        }

        public GameResult Result
        {
            get { return _result; }
        }

        public GameResult PrevResult
        {
            get { return _result; }
        }

        public Game Game
        {
            get { return _game; }
        }

        public int Score
        {
            get { return _score; }
        }

        public int Stars
        {
            get { return _stars; }
            set { _stars = value; }
        }

        public MGTime Time
        {
            get { return _time; }
        }
    }
}
