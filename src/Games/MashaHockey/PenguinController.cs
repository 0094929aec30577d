/*
 * Moves the penguin opponent up and down along local y between pointA and pointB while the round
 * is in GAME, accelerating each frame up to twice the speed read from HockeyGameParameters.
 * Snowballs that hit it build a streak: each hit scores and plays a hit animation. The third hit
 * scores five times as much and stuns the penguin for 5 seconds, during which it stands still and
 * its collider becomes a trigger. GameStart resets the streak and the speed, and GamaeManager
 * moves the penguin back to a start point through SetPosition.
 */
using Project;
using UnityEngine;
using CYTEBEX.QuaneVex.Hockey;

namespace Games.MashaHockey
{
    public class PenguinController : MonoBehaviour, IGameplayElement
    {
        public delegate void PenguinEvents();

        /// <summary>
        /// Patrol ends in local y; Start aims at pointA first.
        /// </summary>
        [SerializeField]
        private float pointA    = -200f, pointB = 200f;
        [SerializeField]
        private float speed;
        /// <summary>
        /// Speed from HockeyGameParameters, captured in Start. It is the base for the 2x cap in
        /// AddPercentSpeed and the value GameStart restores.
        /// </summary>
        private float _nominalSpeed;
        [SerializeField]
        private float addSpeed  = 10f;
        private Vector3 target;
        HockeyGameParameters _gameSettings;

        private Transform penguinTransform;
        /// <summary>
        /// Stun length and the time the stun began; GameUpdate does nothing until time + wait has
        /// passed.
        /// </summary>
        private float     wait, time;
        private bool      ifWait;
        private BoxCollider    penguinCollider;
        private GamaeManager   gamaeManager;
        private Animator       penguinAnimator;
        private AudioSource    audioSource;
        private SoundController soundController;
        private GameSettings   settings;
        /// <summary>
        /// Snowball hits in the current streak. It is cleared after a stun, by GameStart, and by
        /// PuckController when a snowball hits anything else.
        /// </summary>
        private int            countHit;

        private void Awake()
        {
            ObjectRiferences.penguinController = this;
            audioSource                        = GetComponent<AudioSource>();
            penguinAnimator                    = GetComponent<Animator>();

        }
        void Start()
        {
            ObjectRiferences.penguinController = this;
            settings                           = ObjectRiferences.settings.GetGameSettings();
            soundController                    = ObjectRiferences.soundController;
            penguinTransform                   = transform;
            gamaeManager                       = ObjectRiferences.gamaeManager;
            penguinCollider                    = GetComponent<BoxCollider>();
            target                             = new Vector3(penguinTransform.localPosition.x, pointA, penguinTransform.localPosition.z);
            
            // Gameplay.Context must be set by now, and its game's specific parameters must be
            // HockeyGameParameters for this cast.
            _gameSettings                      = (HockeyGameParameters)Gameplay.Context.Game.GetSpecificParams();
            speed                              = _gameSettings.pinguinSpeed;
            _nominalSpeed                      = speed;
        }
        private void OnEnable()
        { Gameplay.AddElement(this); }
        private void OnDisable()
        { Gameplay.RemoveElement(this); }


        /// <summary>
        /// The code makes the collider a trigger only inside Wait, so this path handles snowballs
        /// reaching a stunned penguin. The hit still counts, and the snowball is destroyed here.
        /// </summary>
        private void OnTriggerEnter(Collider col)
        {
            PuckController pc = col.gameObject.GetComponent<PuckController>();
            if (pc.GetTypeObject().Equals(PuckController.TypeObject.SNOWBALL))
            {
                Hit();
                ObjectRiferences.gamaeManager.AddChangeSavedScore();
                Destroy(col.gameObject);
            }
        }
        /// <summary>
        /// Solid contact: a snowball counts as a hit (PuckController destroys it on its side). A
        /// puck or gold puck only plays a sound and the kick animation, and scores nothing.
        /// </summary>
        private void OnCollisionEnter(Collision col)
        {
            PuckController pc = col.gameObject.GetComponent<PuckController>();
            if (pc.GetTypeObject().Equals(PuckController.TypeObject.SNOWBALL))
            {
                SoundManager.Instance.PlaySound("snowballHitPenguin", false, false, false, 1f);
                Hit();
                ObjectRiferences.gamaeManager.AddChangeSavedScore();
            }
            else if(pc.GetTypeObject().Equals(PuckController.TypeObject.PUCK) || pc.GetTypeObject().Equals(PuckController.TypeObject.GOLD_PUCK)) 
{
                SoundManager.Instance.PlaySound("puckHitPenguin", false, false, false, 1f);
                if (penguinAnimator != null)
                penguinAnimator.SetTrigger("kick");
            }
        }
        /// <summary>
        /// Starts a stun. GameUpdate holds the penguin still until waitTime has passed, and the
        /// trigger collider lets snowballs pass into OnTriggerEnter instead of colliding.
        /// </summary>
        private void Wait(float waitTime)
        {
            wait         = waitTime;
            time         = Time.time;
            ifWait       = true;
            EnablePenguinCollider(true);
        }
        private void EnablePenguinCollider(bool enable)
        => penguinCollider.isTrigger = enable;
        public void SetCountHitSnowBall(int value)
        { countHit = value; }
        public bool GetIfWait()
        { return ifWait; }

        public void GameStart(IGameplayContext context)
        {
            countHit = 0;
            speed    = _nominalSpeed;
        }
        public void GameUpdate(IGameplayContext context)
        {
            if (!gamaeManager.GetStateGame().Equals(StateGame.GAME) || Gameplay.Paused) return;
            // During a stun the penguin stays in place; the first frame after the stun clears the
            // flag and makes the collider solid again.
            if (wait + time > Time.time) return;
            if (ifWait) ifWait = false;
            if (penguinCollider.isTrigger)
                EnablePenguinCollider(false);

            // Exact comparisons work because MoveTowards lands exactly on the target once within
            // one step. Between the ends neither test matches and the current target is kept, for
            // example after SetPosition puts y at 0.
            if (penguinTransform.localPosition.y.Equals(pointA))
            {
                Debug.Log("SOUND TRIGGER - скребок коньков пингвина");
                target = new Vector3(penguinTransform.localPosition.x, pointB, penguinTransform.localPosition.z);
            }
            else if (penguinTransform.localPosition.y.Equals(pointB))
            {
                Debug.Log("SOUND TRIGGER - скребок коньков пингвина");
                target = new Vector3(penguinTransform.localPosition.x, pointA, penguinTransform.localPosition.z);
            }
            // Accelerates every GAME frame before moving, so speed grows with time in play.
            AddPercentSpeed(_gameSettings.pinguinSpeedIncrease);
            
            penguinTransform.localPosition = Vector3.MoveTowards(penguinTransform.localPosition, target, speed * Time.deltaTime);
        }
        public void GameFinish(IGameplayContext context) { }
        private void AddSpeed(float value)
        {
            if (speed >= 500f) return;
            speed += value;
        }

        /// <summary>
        /// Example: a nominal speed of 100 and pinguinSpeedIncrease of 0.05 add 5 per second, so
        /// speed reaches the 200 cap after 20 seconds of GAME frames. Min keeps the last step from
        /// passing the cap.
        /// </summary>
        private void AddPercentSpeed(float pinguinSpeedIncrease)
        {
            if (speed >= _nominalSpeed*2) return;
            speed += _nominalSpeed * pinguinSpeedIncrease*Time.deltaTime;
            speed = Mathf.Min(speed, _nominalSpeed * 2);
        }
        /// <summary>
        /// Example with scoreValue 10: the first and second hits add 10 each, and the third adds
        /// 50, stuns the penguin for 5 s and starts a new streak.
        /// </summary>
        private void Hit()
        {
            countHit++;
            HitSound(countHit);

            if (countHit >= 3)
            {
                gamaeManager.AddScore(settings.scoreValue * 5);
                SoundManager.Instance.PlaySound("penguinStuned", false, false, false, 1f);
                Wait(5f);
                countHit    = 0;
            }
            else
                gamaeManager.AddScore(settings.scoreValue);
        }
        /// <summary>
        /// Sets animator triggers, not sounds; every count from 3 up uses hit_03.
        /// </summary>
        private void HitSound(int count)
        {
            switch (count)
            {
                case 1:
                    penguinAnimator.SetTrigger("hit_01");// получает пинок
                break;
                case 2:
                    penguinAnimator.SetTrigger("hit_02");// получает пинок
                break;
                case 3:
                    penguinAnimator.SetTrigger("hit_03"); // ГОГЛЫ!
                break;

                default:
                    penguinAnimator.SetTrigger("hit_03"); // ГОГЛЫ!
                break;
            }
        }
        public Vector3 GetPosition()
        { return penguinTransform.localPosition; }
        /// <summary>
        /// Used by GamaeManager.Game to put the penguin at its start point; takes local
        /// coordinates.
        /// </summary>
        public void SetPosition(Vector3 position)
        { penguinTransform.localPosition = position; }
    }
}
