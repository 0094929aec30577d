/*
 * Drives one jar in the jar panel: it shows how full the jar is, scores each berry put into it,
 * and moves the jar on request while reporting when those moves end. TopUp raises the fill level,
 * picks the effect, sound and points, and raises OnFilledAction once the jar is full; the jar
 * manager listens to this and the other events. Movement goes through a MoveTo3D component, and
 * the last requested task decides what happens when a move stops. A jar that was taken away
 * destroys itself and raises OnDestroyAction, a jar that was put raises OnHaveBeingPutAction, and
 * a jar moved aside does nothing more. EnableGlow lets the jar take a click that sends the
 * remembered berry into it.
 */
using Games.MashaBerries.Core;
using Games.MashaBerries.GameEngine;
using Games.MashaBerries.GameEngine.Managers.BarriesManager;
using Games.MashaBerries.GameEngine.Managers.BarriesManager.Controllers;
using Games.MashaBerries.GameEngine.Managers.MashaAnimationManager;
using Games.MashaBerries.GameEngine.Managers.MusicManager;
using Games.MashaBerries.Types;
using CYTEBEX;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Games.MashaBerries.GameEngine.Managers.Jars.Controllers
{
    public class JarController : MonoBehaviour, IDropHandler, IPointerClickHandler
    {
        /// <summary>
        /// Records the last requested move so ListenerMovingStop knows which action, if any, to
        /// take.
        /// </summary>
        private enum TaskType
        {
            None,
            TakeAwayTheJar,
            PutTheJar,
            MoveAside
        }

        public delegate void ControllerEvents(JarController script);
        public event ControllerEvents OnFilledAction;
        public event ControllerEvents OnAddAmountAction;
        public event ControllerEvents OnDestroyAction;
        public event ControllerEvents OnHaveBeingPutAction;

        // Various managers
        private BerriesManager berriesManager;
        private GameManager.GameManager gameManager;
        private MusicManager.MusicManager musicManager;
        private MashaAnimationManager.MashaAnimationManager mashaAnimationManager;

        private BerryTypes berryTypes;
        private RectTransform jam;
        private int fillAmount;
        /// <summary>
        /// Each berry adds 2, so an empty jar is full after five berries.
        /// </summary>
        private int maxAmount = 10;
        private int maxJamHeight;
        private int maxJamWidth;
        private float moveAsideSpeed;

        // Links
        private Transform hashTransform;
        private GameObject hashGameObject;
        private MoveTo3D hashMoveTo3D;
        private Animator hashAnimator;
        private CanvasGroup hashCanvasGroup;

        private TaskType taskType;
        /// <summary>
        /// The berry set by EnableGlow. A click on this jar sends that berry here, and the
        /// reference is cleared after any click that gets past the pause check.
        /// </summary>
        private BerriesController clickedBerriesController;
        private GameObject glow;

        #region MonoBehaviour

        private void Awake()
        {
            moveAsideSpeed = 6f;
            // The Jam child's size at Awake is taken as the full-jar size. UpdateJamFilling then
            // sets its height to match the fill level, which is zero for a new jar.
            jam = BRITETIX_Helper.FindChildByName(GetTransform(), "Jam").gameObject.GetComponent<RectTransform>();
            glow = BRITETIX_Helper.FindChildByName(GetTransform(), "Glow", 1).gameObject;
            maxJamHeight = (int)jam.sizeDelta.y;
            maxJamWidth = (int)jam.sizeDelta.x;
            UpdateJamFilling();
            // Subscribing in Awake hooks ListenerMovingStop before any move can be started from
            // outside.
            GetMoveTo3D().OnMovingInterruption += ListenerMovingInterruption;
            GetMoveTo3D().OnMovingStart += ListenerMovingStart;
            GetMoveTo3D().OnMovingStop += ListenerMovingStop;
        }

        private void Start()
        {
            berriesManager = GameEngine.GetInstance().GetManager<BerriesManager>();
            gameManager = GameEngine.GetInstance().GetManager<GameManager.GameManager>();
            musicManager = GameEngine.GetInstance().GetManager<MusicManager.MusicManager>();
            mashaAnimationManager = GameEngine.GetInstance().GetManager<MashaAnimationManager.MashaAnimationManager>();
        }

        #endregion

        #region JarController

        private void UpdateJamFilling()
        {
            // Height scales with the fill level while width stays fixed; with a full height of 200
            // and fillAmount 4, the height is 4 / 10 * 200 = 80. The float cast avoids integer
            // division, which would give 0 for any partial fill.
            jam.sizeDelta = new Vector2(maxJamWidth, (float)fillAmount / maxAmount * maxJamHeight);
        }

        public void TopUp(BerriesController script)
        {
            // Reports a correct collection to the berries manager before the jar changes.
            berriesManager.RightCollectBerriesIncrement();
            fillAmount += 2;
            if (IfFull())
            {
                // Clamps the level, so a jar that reaches or passes maxAmount shows exactly
                // maxAmount.
                fillAmount = maxAmount;
            }
            UpdateJamFilling();
            if (OnAddAmountAction != null)
                OnAddAmountAction.Invoke(this);
            // Only one of these feedbacks plays: the golden effect comes before the full-jar
            // sound, which comes before the per-type sound.
            if (script.IfGolden())
            {
                EffectController _effect = HelperEffects.GetEffect(HelperEffects.EffectType.TAP_GOLDEN, GetTransform().parent, GetTransform().localPosition, 115f).SetLayer("CanvasUI1");
                _effect.Destroy(2f);
            }
            else if (IfFull())
            {
                SoundManager.Instance.PlaySound("tagFilled");
            }
            else
            {
                SoundManager.Instance.PlaySound(script.GetBerryTypes() == BerryTypes.Strawberry ? "strawberryTaken" : "rightTag_put", false, true, false, 1f);
            }
            if (script.IfGolden() || IfFull())
            {
                mashaAnimationManager.PlayRandomFunnyAnimation(0.3f);
            }
            // A golden berry earns 50 and any other berry earns 10. The berry that fills the jar
            // adds 30 more, so a golden berry that fills it earns 80.
            gameManager.AddPoints(script.IfGolden() ? 50 : 10);
            if (IfFull())
            {
                gameManager.AddPoints(30);
                if (OnFilledAction != null)
                    OnFilledAction.Invoke(this);
            }
        }

        public void TakeAwayTheJar(Vector3 moveTo, float moveSpeed, bool isLocalPosition = false, bool isLerpMovement = true)
        {
            GetMoveTo3D().MoveToStart(moveTo, moveSpeed, isLocalPosition, isLerpMovement);
            SoundManager.Instance.PlaySound("bearTookTag");
            taskType = TaskType.TakeAwayTheJar;
        }

        public void PutThejar(Vector3 moveTo, float moveSpeed, bool isLocalPosition = false, bool isLerpMovement = true)
        {
            // Strict mode is switched on for putting and for moving aside, but not for taking
            // away.
            GetMoveTo3D().EnableStrictlyMode();
            GetMoveTo3D().MoveToStart(moveTo, moveSpeed, isLocalPosition, isLerpMovement);
            if (musicManager == null)
                musicManager = GameEngine.GetInstance().GetManager<MusicManager.MusicManager>();
            SoundManager.Instance.PlaySound("bearReturnedTag");

            taskType = TaskType.PutTheJar;
        }

        public void MoveAside(Vector3 position)
        {
            GetMoveTo3D().EnableStrictlyMode();
            // Moves in local coordinates at the fixed moveAsideSpeed without lerp;
            // ListenerMovingStop takes no action for this task.
            GetMoveTo3D().MoveToStart(position, moveAsideSpeed, true, false);
            taskType = TaskType.MoveAside;
        }

        public void Shake()
        {
            SoundManager.Instance.PlaySound("wrongTag_put");
            GetAnimator().SetTrigger("ShakeAction");
            mashaAnimationManager.PlayRandomSadAnimation(0.2f);
        }

        public void EnableGlow(BerriesController berriesController)
        {
            // Enabling raycasts lets this jar receive OnPointerClick; DisableGlow turns them off
            // again.
            GetCanvasGroup().blocksRaycasts = true;
            clickedBerriesController = berriesController;
            // The glow shows only on easy, while click targeting is enabled on every difficulty.
            if (Project.App.CurrentDifficulty == Project.DifficultyMode.Easy)
            {
                glow.SetActive(true);
            }
        }

        public void DisableGlow()
        {
            GetCanvasGroup().blocksRaycasts = false;
            glow.SetActive(false);
        }

        private void Destroy()
        {
            if (OnDestroyAction != null)
                OnDestroyAction.Invoke(this);
            // Listeners are told before the GameObject is destroyed, so the jar manager can still
            // read the jar's position and type.
            Destroy(GetGameObject());
        }

        #endregion

        #region Base

        public bool IfFull()
        {
            return fillAmount >= maxAmount;
        }

        #endregion

        #region Signals

        private void ListenerMovingInterruption(MoveTo3D script)
        {
        }

        private void ListenerMovingStart(MoveTo3D script)
        {
        }

        private void ListenerMovingStop(MoveTo3D script)
        {
            if (taskType == TaskType.TakeAwayTheJar)
            {
                Destroy();
            }
            else if (taskType == TaskType.PutTheJar)
            {
                if (OnHaveBeingPutAction != null)
                    OnHaveBeingPutAction.Invoke(this);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Clicks are ignored while gameplay is paused or finished; the remembered berry is
            // then kept for a later click.
            if (Project.Gameplay.Paused || Project.Gameplay.Finished) return;
            if (clickedBerriesController != null)
            {
                // A destroyed berry or one of another type is dropped without moving. Either way
                // the reference is cleared, so one click uses it up.
                if (!clickedBerriesController.IfDestroyed() && clickedBerriesController.GetBerryTypes() == GetBerryTypes())
                {
                    clickedBerriesController.MoveToJar(this);
                }
                clickedBerriesController = null;
            }
        }

        #endregion

        #region SetGet

        public JarController SetBerryTypes(BerryTypes value)
        {
            berryTypes = value;
            return this;
        }

        public BerryTypes GetBerryTypes()
        {
            return berryTypes;
        }

        public Transform GetTransform()
        {
            // Each getter looks its object up once and keeps it in a field for later calls.
            return hashTransform ?? (hashTransform = transform);
        }

        public GameObject GetGameObject()
        {
            return hashGameObject ?? (hashGameObject = gameObject);
        }

        public MoveTo3D GetMoveTo3D()
        {
            // Adds a MoveTo3D when the GameObject has none, so movement always has a component to
            // drive.
            return hashMoveTo3D ?? (hashMoveTo3D = GetComponent<MoveTo3D>() ?? (hashMoveTo3D = GetGameObject().AddComponent<MoveTo3D>()));
        }

        public Animator GetAnimator()
        {
            return hashAnimator ?? (hashAnimator = GetComponent<Animator>());
        }

        public CanvasGroup GetCanvasGroup()
        {
            return hashCanvasGroup ?? (hashCanvasGroup = GetComponent<CanvasGroup>());
        }

        #endregion

        public void OnDrop(PointerEventData eventData)
        {

        }
    }
}
