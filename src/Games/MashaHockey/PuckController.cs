/*
 * Controls one shot object (a puck, snowball or gold puck) as a gameplay element that acts only
 * while the round is in GAME. Once other code activates it, it waits for a left click. The click
 * is ray-cast into the scene and, unless it lands in an excluded area, the object flies toward
 * that point and the conveyor's clone is cleared. Every 5 seconds without a click, it raises
 * Inaction and puts Masha in idle. On collision a snowball is destroyed and a puck bounces off;
 * GameStart marks used or created objects for destruction, and destroying any of them notifies
 * GamaeManager through PuckRemoved.
 */
using UnityEngine;
using Project;

namespace Games.MashaHockey
{
    public class PuckController : MonoBehaviour, IGameplayElement
    {
        public delegate void PackAction();
        /// <summary>
        /// Raised after each 5 seconds that an activated object waits untapped.
        /// </summary>
        public event PackAction Inaction;
        public TypeObject typeObject;
        /// <summary>
        /// Set from outside through SetIfActivate; only an activated, untapped object reacts to
        /// clicks and inaction.
        /// </summary>
        private bool    ifActivate;
        private float   speed;
        private float speedMove;
        private Vector3 targetPosition;
        private bool    move;
        private Transform thisTransform;
        private GamaeManager gamaeManager;
        private Settings     settings;
        /// <summary>
        /// Set on the shooting click so the object reacts to one click only; GameStart clears it.
        /// </summary>
        private bool         ifTap;
        private float        inactionTime = 5f,timeStartActivate;
        private bool         setTime;
        /// <summary>
        /// Set by GameStart; Update then destroys the object on the next frame.
        /// </summary>
        private bool         replay;
        private AudioSource  audioSource;
        private SoundController soundController;
        private PenguinController penguinController;
        /// <summary>
        /// Set through SetPuckIsCreat; makes GameStart destroy the object even if it was never
        /// activated.
        /// </summary>
        private bool         puckIsCreat;

        private void Awake()
        {
            thisTransform = transform;
            audioSource   = GetComponent<AudioSource>();
        }
        void Start()
        {
            puckIsCreat = false;
            soundController = ObjectRiferences.soundController;
            penguinController= ObjectRiferences.penguinController;
            replay         = false;
            Gameplay.AddElement(this);
            gamaeManager   = ObjectRiferences.gamaeManager;
            settings       = ObjectRiferences.settings;
            speedMove      = settings.GetPuckSettings().speed;
        }
        private void Update()
        {
            if (replay)
            {
                replay = false;
                Destroy(gameObject);
            }
        }
        public void GameStart(IGameplayContext context)
        {
            if (GetIfActivate() || puckIsCreat)
            {
                if (!replay)
                    replay = true;
            }
            setTime = false;
            ifTap   = false;
            SetIfActivate(false);
        }

        public void SetPuckIsCreat() => puckIsCreat = true;

        public void GameUpdate(IGameplayContext context)
        {
            if (gamaeManager == null || !gamaeManager.GetStateGame().Equals(StateGame.GAME)) return; // пока идёт выдача новой шадбы - функционал пока отключается
            // An inactive object stops when it arrives. An activated one keeps stepping toward its
            // target until a collision clears move.
            if (move && !GetIfActivate())
            {
                thisTransform.localPosition = Vector3.MoveTowards(thisTransform.localPosition, targetPosition, speed * Time.deltaTime);
                if (thisTransform.localPosition == targetPosition)
                    move = false;
            }
            if (move && GetIfActivate())
            {
                thisTransform.localPosition = Vector3.MoveTowards(thisTransform.localPosition, targetPosition, speed * Time.deltaTime);
            }
            if (!GetIfActivate() || ifTap) return;
            if (!setTime)
            {
                setTime           = true;
                timeStartActivate = Time.time;
            }
            // Example: if activated at t = 20, Inaction fires on the first frame after t = 25.
            // Clearing setTime makes the next frame restart the 5-second count from that frame's
            // time.
            if (inactionTime + timeStartActivate < Time.time)
            {
                if (Inaction != null)
                    Inaction(); //бездействие
                ObjectRiferences.mashaAnimationController.PlayIdle();
                timeStartActivate += inactionTime;
                setTime            = false;
            }
            // Only a left click while Gameplay is playing and while the conveyor still holds a
            // clone can shoot.
            if (Input.GetMouseButtonDown(0) && Gameplay.IsPlaying)
                if (ObjectRiferences.conveyorController.GetPuckClone() != null)
                {
                    Ray         ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit  hit;
                    if (Physics.Raycast(ray, out hit, 100f))
                    {
                        // Hits with world x below 0, or inside the box x 7–8, y 3.6–4.6, do
                        // nothing and leave the object ready for another click.
                        if (hit.point.x < 0f || (hit.point.x > 7f && hit.point.x < 8f && hit.point.y > 3.6f && hit.point.y < 4.6f))
                            return;
                        ObjectRiferences.conveyorController.ResetPuckClone();
                        ObjectRiferences.mashaAnimationController.PlayKick();
                        targetPosition = hit.point;
                        // Keeps the object's own world z so the target lies in its plane.
                        targetPosition.z = thisTransform.position.z;
                        // GetIfActivate is true here, so MoveTo converts the point through
                        // InverseTransformPoint.
                        MoveTo(targetPosition, speedMove, GetIfActivate());
                        ifTap = true;
                        // The shot sound plays only for a tap that shoots.
                        switch (typeObject)
                        {
                            case TypeObject.PUCK:
                                SoundManager.Instance.PlaySound("puckHit", false, false, false, 1f);
                            break;

                            case TypeObject.SNOWBALL:
                                SoundManager.Instance.PlaySound("snowballHit", false, false, false, 1f);
                            break;

                            case TypeObject.GOLD_PUCK:
                                SoundManager.Instance.PlaySound("goldenPuckHit", false, false, false, 1f);
                            break;
                        }
                    }

                }
        }
        public void GameFinish(IGameplayContext context) { }

        private void OnCollisionEnter(Collision collision)
        {
            // Any collision ends the current move.
            move = false;
            if (typeObject.Equals(TypeObject.SNOWBALL))
            {
                // A snowball that hits anything but the penguin breaks the penguin's hit streak;
                // either way the snowball is destroyed.
                if (collision.gameObject.GetComponent<PenguinController>() == null)
                {
                    penguinController.SetCountHitSnowBall(0); 
                }
                Destroy(gameObject);
            }
            else
            {
                // A puck bounces: its position is reflected about the first contact normal and
                // sent back through MoveTo with the conversion on.
                ContactPoint contactPoint = collision.contacts[0];
                Vector3 outVec = Vector3.Reflect(thisTransform.position, contactPoint.normal); 
                MoveTo(outVec, speedMove, true);
            }
        }
        //Метод перемещения - посылаем объект в указынный target {Vector3} c определённой скоростью {speed}
        //inverseTarget используется чтобы пришедший в Конвеер вектор перевести в координаты локальные - необходимо только для первого пуска шайбы
        public void MoveTo(Vector3 target, float speed = 1f, bool InverseTransformPoint = false)
        {
            // Example with the conversion on: target (1, 2, 0) becomes (3.5, 2, 0) * 200 = (700,
            // 400, 0), which is then mapped into this transform's local space. z is then replaced
            // by the current local z, and movement starts on the next GAME frame.
            targetPosition = InverseTransformPoint ? transform.InverseTransformPoint((target + Vector3.right*2.5f) * 200f) : target;
            targetPosition.z = thisTransform.localPosition.z;
            this.speed     = speed;
            move           = true;
        }
        public bool GetIfActivate()
        { return ifActivate; }
        public void SetIfActivate(bool value)
        { ifActivate = value; }
      
        //Получение типа объекта
        public TypeObject GetTypeObject()
        { return typeObject; }
        private void OnDisable()
        {
            Gameplay.RemoveElement(this);
        }
        /// <summary>
        /// Lets GamaeManager decide, by comparing the score with its snapshot, whether Masha reacts
        /// sadly.
        /// </summary>
        private void OnDestroy()
        {
            gamaeManager.PuckRemoved();
        }

        /// <summary>
        /// DEFAULT has no case in the shot-sound switch or in GamaeManager's goal scoring.
        /// </summary>
        public enum TypeObject
        { DEFAULT, PUCK, SNOWBALL, GOLD_PUCK };
    }
}
