/*
 * Drives one collectible item on the UI canvas from spawn to removal. Setup calls such as
 * SetBerryTypes, ActivateGolden and SetLifeTimer must run before Start. Start reads the type to
 * pick the model child, grows the item in from zero size, fetches the managers from GameEngine and
 * adds glow effects. FixedUpdate destroys the item when its life timer is ready. A tap or drag
 * cancels that timer, enlarges the item, reparents it to the spawn panel and raises events that
 * outside listeners handle, though Timer and Candy items are instead consumed on the first tap or
 * drag start. MoveToJar flies the item to its jar with MoveTo3D, and the stop event tops the jar
 * up and destroys the item.
 */
using Games.MashaBerries.Core;
using Games.MashaBerries.GameEngine.Managers.BearPawsManager.Controllers;
using Games.MashaBerries.GameEngine.Managers.GameManager;
using Games.MashaBerries.GameEngine.Managers.Jars;
using Games.MashaBerries.GameEngine.Managers.Jars.Controllers;
using Games.MashaBerries.GameEngine.Managers.MashaAnimationManager;
using Games.MashaBerries.GameEngine.Managers.MusicManager;
using Games.MashaBerries.Types;
using Games.MashaBerries.UI;
using CYTEBEX;
using Project;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Games.MashaBerries.GameEngine.Managers.BarriesManager.Controllers
{
    /// <summary>
    /// Drags arrive through the EventSystem interfaces and clicks through the Button's onClick, so
    /// one gesture can produce both; isDragBegan is used to tell them apart.
    /// </summary>
    public class BerriesController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// MoveToJar marks the item as flying to its jar; while it is set,
        /// IfAvailableForTouchEvents returns false and every touch handler returns early.
        /// </summary>
        private enum TaskType
        {
            None,
            MoveToJar
        }

        /// <summary>
        /// Each event passes this controller to its listeners; the raisers check for null first, so
        /// an event with no subscribers is skipped.
        /// </summary>
        public delegate void TouchEvents(BerriesController script);
        public event TouchEvents OnBeginDragAction;
        public event TouchEvents OnDragAction;
        public event TouchEvents OnEndDragAction;
        public event TouchEvents OnDestroyAction;
        public event TouchEvents OnClickAction;

        private Transform hashTransform;
        private GameObject hashGameObject;
        private MoveTo3D hashMoveTo3D;
        private ScaleChange hashScaleChange;

        private Image hashImage;

        private RectTransform hashRectTransform;
        private RectTransform hashCarrotFullRectTransform;
        private RectTransform hashCarrotRectTransform;

        private Button hashButton;
        private CanvasGroup hashCanvasGroup;

        private RectTransform hashGlowRectTransform;
        private ScaleChange hashGlowScaleChange;

        /// <summary>
        /// World position captured at drag start; OnEndDrag puts the item back here when a short
        /// drop is rejected by the jar check.
        /// </summary>
        private Vector3 startDragPosition;
        private float allowableMoveError;

        private BerryTypes berryTypes;
        private BRITETIX_Timer lifeTimer;
        private float lifeTime;

        /// <summary>
        /// Set by PauseBerriesLifeTimer; besides pausing the timer, it blocks click and drag
        /// handling.
        /// </summary>
        private bool isPaused;

        private PanelSpawnAreas panelSpawnAreas;
        private JarManager jarManager;
        private GameManager.GameManager gameManager;
        private MusicManager.MusicManager musicManager;
        private MashaAnimationManager.MashaAnimationManager mashaAnimationManager;

        private GameObject carrotFull;
        private GameObject carrot;

        /// <summary>
        /// Set on the first accepted click of an ordinary item; nothing in this class clears it, so
        /// later clicks take the else branch of ListenerPointerClick.
        /// </summary>
        private bool isAllreadyClicked;
        private bool isDragBegan;
        private bool isDestroyed;
        private bool isGolden;

        private TaskType taskType;

        /// <summary>
        /// Full sizeDelta values read in Start before the grow-in zeroes them; IncreaseSize and
        /// ReduceSize scale from these.
        /// </summary>
        private Vector2 defaultImageScale;
        private Vector2 defaultGlowScale;

        private float moveToJarSpeed;

        void Awake()
        {
            // Largest distance, in transform.position units, that a drag may cover and still count
            // as a click in OnEndDrag.
            allowableMoveError = 100;

            // Speed passed to MoveTo3D when the item flies to its jar.
            moveToJarSpeed = 4.6f;
        }

        // Use this for initialization
        void Start()
        {
            // The carrot children are looked up first because, for this type, GetRectTransform
            // returns the Carrot child's RectTransform, and the next lines call it.
            if (GetBerryTypes() == BerryTypes.Carrot)
            {
                carrotFull = BRITETIX_Helper.FindChildByName(GetTransform(), "CarrotFull").gameObject;
                carrot = BRITETIX_Helper.FindChildByName(GetTransform(), "Carrot").gameObject;
            }

            // Default sizes are captured before they are zeroed; reading them afterwards would
            // store zero, and the grow-in would end at nothing.
            defaultImageScale = GetRectTransform().sizeDelta;
            defaultGlowScale = GetGlowRectTransform().sizeDelta;

            // Non-carrot items start at zero size and ScaleChange grows them to the captured size
            // with a 0.3 duration value; carrots appear at full size.
            if (GetBerryTypes() != BerryTypes.Carrot)
            {
                GetRectTransform().sizeDelta = new Vector2(0, 0);
                GetScaleChange().Activate(GetRectTransform(), default(Vector2), defaultImageScale, true, 0.3f);

                GetGlowRectTransform().sizeDelta = new Vector2(0, 0);
                GetGlowScaleChange().Activate(GetGlowRectTransform(), default(Vector2), defaultGlowScale, true, 0.3f);
            }

            // Managers come from the GameEngine singleton; FixedUpdate and the touch handlers use
            // them without null checks, so those paths rely on Start having run.
            panelSpawnAreas = GameEngine.GetInstance().GetPanel<PanelSpawnAreas>();
            jarManager = GameEngine.GetInstance().GetManager<JarManager>();
            gameManager = GameEngine.GetInstance().GetManager<GameManager.GameManager>();
            musicManager = GameEngine.GetInstance().GetManager<MusicManager.MusicManager>();
            mashaAnimationManager = GameEngine.GetInstance().GetManager<MashaAnimationManager.MashaAnimationManager>();

            if (!IfGolden() || IfGolden())
                GetGlowRectTransform().gameObject.SetActive(false);

            // Only the stop event does any work, finishing the jar flight; Destroy removes all
            // three subscriptions again.
            GetMoveTo3D().OnMovingInterruption += ListenerMovingInterruption;
            GetMoveTo3D().OnMovingStart += ListenerMovingStart;
            GetMoveTo3D().OnMovingStop += ListenerMovingStop;

            // Raycasts are enabled here so the button and the drag handlers receive input; the
            // first click on an ordinary item turns them off.
            GetButton().onClick.AddListener(ListenerPointerClick);
            GetCanvasGroup().blocksRaycasts = true;

            // Timer items get the clock glow, and golden or Candy items get the golden glow;
            // because the branches are exclusive, a golden Timer item gets only the clock glow.
            if (GetBerryTypes() == BerryTypes.Timer)
            {
                HelperEffects.GetEffect(HelperEffects.EffectType.CLOCK_GLOW, GetTransform(), new Vector3(0, -12), 115).SetLayer("UI");
            }
            else if (IfGolden() || GetBerryTypes() == BerryTypes.Candy)
            {
                HelperEffects.GetEffect(HelperEffects.EffectType.GOLDEN_GLOW, GetTransform(), new Vector3(0, -12), 115).SetLayer("UI");
            }

            // Lets the jar manager highlight the jar that matches this item's type.
            jarManager.GlowJar(GetBerryTypes(), this);
        }

        void FixedUpdate()
        {
            // Expiry is suspended while the game is paused or finished.
            if (Gameplay.Paused || Gameplay.Finished)
                return;

            if(GetBerryTypes() == BerryTypes.Timer && lifeTimer.GetLeftTimeInMs() <= 0)
            {
                SoundManager.Instance.PlaySound("clock_disappear");
            }
            if(GetBerryTypes() == BerryTypes.Candy && lifeTimer.GetLeftTimeInMs() <= 0)
            {
                SoundManager.Instance.PlaySound("candy_disappear");
            }

            // The timer is null after a tap, a drag start or MoveToJar, so an item the player has
            // touched never expires here; an expiring golden, Candy or Timer item also triggers a
            // sad animation.
            if (lifeTimer != null && lifeTimer.IfReady())
            {
                if(IfGolden() || GetBerryTypes() == BerryTypes.Candy || GetBerryTypes() == BerryTypes.Timer)
                {
                    mashaAnimationManager.PlayRandomSadAnimation(0.2f);
                }

                Destroy();
            }
        }

        private bool IfAvailableForTouchEvents()
        {
            return taskType != TaskType.MoveToJar;
        }

        /// <summary>
        /// isDestroyed is set before OnDestroyAction is raised, so listeners calling IfDestroyed
        /// already see true.
        /// </summary>
        public void Destroy()
        {
            isDestroyed = true;

            if (OnDestroyAction != null)
                OnDestroyAction(this);

            GetMoveTo3D().OnMovingInterruption -= ListenerMovingInterruption;
            GetMoveTo3D().OnMovingStart -= ListenerMovingStart;
            GetMoveTo3D().OnMovingStop -= ListenerMovingStop;

            // With an argument, this call resolves to UnityEngine.Object.Destroy on the GameObject
            // rather than back into this method.
            Destroy(GetGameObject());
        }

        public bool IfDestroyed()
        {
            return isDestroyed;
        }

        public bool MoveingToJar()
        {
            return taskType == TaskType.MoveToJar;
        }

        public bool IfGolden()
        {
            return isGolden;
        }

        /// <summary>
        /// Returns this so setup calls can be chained; it must run before Start for the golden glow
        /// to be added.
        /// </summary>
        public BerriesController ActivateGolden()
        {
            isGolden = true;

            return this;
        }   

        /// <summary>
        /// Clearing lifeTimer stops FixedUpdate from removing the item mid-flight, and the
        /// MoveToJar task makes every touch handler ignore it; the flight ends in
        /// ListenerMovingStop.
        /// </summary>
        public void MoveToJar(JarController jarController)
        {
            taskType = TaskType.MoveToJar;
            lifeTimer = null;

            ActivateObjectForDragging();

            GetMoveTo3D().MoveToStart(jarController.GetTransform().position, moveToJarSpeed);
        }

        /// <summary>
        /// Pausing also blocks touch input, because the handlers check isPaused; a null timer is
        /// skipped.
        /// </summary>
        public void PauseBerriesLifeTimer()
        {
            isPaused = true;
            if (lifeTimer != null) lifeTimer.Pause();
        }

        public void ResumeBerriesLifeTimer()
        {
            isPaused = false;
            if (lifeTimer != null) lifeTimer.Resume();
        }

        /// <summary>
        /// Reparents the item to the spawn-area panel, and for carrots swaps the visible child to
        /// CarrotFull.
        /// </summary>
        private void ActivateObjectForDragging()
        {
            GetTransform().SetParent(panelSpawnAreas.GetTransform());

            if (GetBerryTypes() == BerryTypes.Carrot)
            {
                carrotFull.SetActive(true);
                carrot.SetActive(false);
            }
        }

        /// <summary>
        /// Enlarges the item by 1.2, so a 100x80 default becomes 120x96; the ScaleChange components
        /// are then deactivated.
        /// </summary>
        private void IncreaseSize()
        {
            if (GetBerryTypes() == BerryTypes.Carrot)
            {
                GetCarrotRectTransform().sizeDelta = defaultImageScale * 1.2f;
                GetCarrotFullRectTransform().sizeDelta = defaultImageScale * 1.2f;
            }
            else
            {
                GetRectTransform().sizeDelta = defaultImageScale * 1.2f;
            }
            GetGlowRectTransform().sizeDelta = defaultGlowScale * 1.2f;

            GetGlowScaleChange().Deactivate();
            GetScaleChange().Deactivate();
        }

        /// <summary>
        /// Reverses IncreaseSize by restoring the sizes captured in Start.
        /// </summary>
        private void ReduceSize()
        {
            if (GetBerryTypes() == BerryTypes.Carrot)
            {
                GetCarrotRectTransform().sizeDelta = defaultImageScale;
                GetCarrotFullRectTransform().sizeDelta = defaultImageScale;
            }
            else
            {
                GetRectTransform().sizeDelta = defaultImageScale;
            }
            GetGlowRectTransform().sizeDelta = defaultGlowScale;

            GetGlowScaleChange().Deactivate();
            GetScaleChange().Deactivate();
        }

        private void ListenerMovingInterruption(MoveTo3D script)
        {

        }

        private void ListenerMovingStart(MoveTo3D script)
        {

        }

        /// <summary>
        /// Only a jar flight ends in a top-up; the jar is looked up again by item type, not taken
        /// from the JarController passed to MoveToJar.
        /// </summary>
        private void ListenerMovingStop(MoveTo3D script)
        {
            if (taskType == TaskType.MoveToJar)
            {
                jarManager.FindJarController(GetBerryTypes()).TopUp(this);
                Destroy();
            }
        }

        /// <summary>
        /// Timer and Candy items are consumed on the first tap. Any other item is picked up:
        /// raycasts go off so it takes no more pointer input, the life timer is cleared, the item
        /// is enlarged and reparented, and then OnClickAction hands it to listeners. A click that
        /// follows a drag finds isDragBegan set and only clears it, so the gesture counts once.
        /// </summary>
        private void ListenerPointerClick()
        {
            if (Gameplay.Paused || Gameplay.Finished)
                return;

            if (!IfAvailableForTouchEvents() || isPaused)
                return;

            if (!isDragBegan && !isAllreadyClicked)
            {
                mashaAnimationManager.ResetIdleAnimationTimer();

                if (GetBerryTypes() == BerryTypes.Timer)
                {
                    EffectController effectController = HelperEffects.GetEffect(HelperEffects.EffectType.TAP_CLOCK, GetTransform().parent, GetTransform().localPosition, 115).SetLayer("CanvasUI1");
                    effectController.Destroy(2f);

                    // A Timer tap adds 5 to the game time, then removes the item.
                    gameManager.AddTime(5);
                    mashaAnimationManager.PlayRandomFunnyAnimation(0.2f);
                    Destroy();

                    return;
                }

                if (GetBerryTypes() == BerryTypes.Candy)
                {
                    EffectController effectController = HelperEffects.GetEffect(HelperEffects.EffectType.TAP_GOLDEN, GetTransform().parent, GetTransform().localPosition, 115).SetLayer("CanvasUI1");
                    effectController.Destroy(2f);

                    // A Candy tap adds 50 points, then removes the item.
                    gameManager.AddPoints(50);
                    mashaAnimationManager.PlayRandomFunnyAnimation(0.2f);
                    Destroy();

                    return;
                }

                isAllreadyClicked = true;
                GetCanvasGroup().blocksRaycasts = false;

                lifeTimer = null;

                IncreaseSize();
                ActivateObjectForDragging();

                if(OnClickAction != null)
                    OnClickAction(this);
            }
            else
            {
                isDragBegan = false;
            }
        }

        /// <summary>
        /// Must be set before Start; Start, the size helpers and the cached RectTransform lookup
        /// all depend on the type.
        /// </summary>
        public BerriesController SetBerryTypes(BerryTypes value)
        {
            berryTypes = value;
            return this;
        }
        public BerryTypes GetBerryTypes()
        {
            return berryTypes;
        }

        /// <summary>
        /// Starts a timer for the given value; FixedUpdate destroys the item once the timer is
        /// ready, unless a touch or MoveToJar has cleared it first.
        /// </summary>
        public BerriesController SetLifeTimer(float value)
        {
            lifeTime = value;
            lifeTimer = new BRITETIX_Timer().Wait(lifeTime);
            return this;
        }

        public Transform GetTransform()
        {
            return hashTransform ?? (hashTransform = transform);
        }

        public GameObject GetGameObject()
        {
            return hashGameObject ?? (hashGameObject = gameObject);
        }

        /// <summary>
        /// The component getters cache their result on the first call; this one and the ScaleChange
        /// getters add the component when it is missing.
        /// </summary>
        public MoveTo3D GetMoveTo3D()
        {
            return hashMoveTo3D ?? (hashMoveTo3D = GetGameObject().GetComponent<MoveTo3D>() ?? GetGameObject().AddComponent<MoveTo3D>());
        }

        public CanvasGroup GetCanvasGroup()
        {
            return hashCanvasGroup ?? (hashCanvasGroup = GetComponent<CanvasGroup>());
        }

        public Button GetButton()
        {
            return hashButton ?? (hashButton = GetComponent<Button>());
        }

        public ScaleChange GetScaleChange()
        {
            return hashScaleChange ?? (hashScaleChange = GetGameObject().GetComponent<ScaleChange>() ?? GetGameObject().AddComponent<ScaleChange>());
        }

        public ScaleChange GetGlowScaleChange()
        {
            return hashGlowScaleChange ?? (hashGlowScaleChange = GetGlowRectTransform().GetComponent<ScaleChange>() ?? GetGlowRectTransform().gameObject.AddComponent<ScaleChange>());
        }

        public Image GetImage()
        {
            return hashImage ?? (hashImage = GetGameObject().GetComponent<Image>());
        }

        /// <summary>
        /// The result is cached on the first call, so the type in force at that moment decides
        /// which child is used; for carrots it needs the carrot field that Start sets.
        /// </summary>
        public RectTransform GetRectTransform()
        {
            if (GetBerryTypes() == BerryTypes.Carrot)
                return hashRectTransform ?? (hashRectTransform = carrot.GetComponent<RectTransform>());
            else
            {
                return hashRectTransform ?? (hashRectTransform = BRITETIX_Helper.FindChildByName(GetTransform(), "MainModel").GetComponent<RectTransform>());
            }
        }

        /// <summary>
        /// Returns null for non-carrot items, whose carrot fields are never set; IncreaseSize and
        /// ReduceSize call these only for carrots.
        /// </summary>
        public RectTransform GetCarrotFullRectTransform()
        {
            if (carrotFull == null)
            {
                return null;
            }
            else
            {
                return hashCarrotFullRectTransform ?? (hashCarrotFullRectTransform = carrotFull.GetComponent<RectTransform>());
            }
        }

        public RectTransform GetCarrotRectTransform()
        {
            if (carrot == null)
            {
                return null;
            }
            else
            {
                return hashCarrotRectTransform ?? (hashCarrotRectTransform = carrot.GetComponent<RectTransform>());
            }
        }

        public RectTransform GetGlowRectTransform()
        {
            return hashGlowRectTransform ?? (hashGlowRectTransform = BRITETIX_Helper.FindChildByName(GetTransform(), "Glow").GetComponent<RectTransform>());
        }

        /// <summary>
        /// Mirrors the click path, so Timer and Candy items are consumed at drag start. isDragBegan
        /// is set first so the Button click for the same gesture is swallowed, and the start
        /// position is stored for OnEndDrag.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (Gameplay.Paused || Gameplay.Finished)
                return;

            if (!IfAvailableForTouchEvents() || isPaused)
                return;

            isDragBegan = true;
            mashaAnimationManager.ResetIdleAnimationTimer();
                 
            if (GetBerryTypes() == BerryTypes.Timer)
            {
                EffectController effectController = HelperEffects.GetEffect(HelperEffects.EffectType.TAP_CLOCK, GetTransform().parent, GetTransform().localPosition, 115).SetLayer("CanvasUI1");
                effectController.Destroy(2f);

                gameManager.AddTime(5);
                mashaAnimationManager.PlayRandomFunnyAnimation(0.2f);
                Destroy();

                return;
            }

            if (GetBerryTypes() == BerryTypes.Candy)
            {
                EffectController effectController = HelperEffects.GetEffect(HelperEffects.EffectType.TAP_GOLDEN, GetTransform().parent, GetTransform().localPosition, 115).SetLayer("CanvasUI1");
                effectController.Destroy(2f);

                gameManager.AddPoints(50);
                mashaAnimationManager.PlayRandomFunnyAnimation(0.2f);
                Destroy();

                return;
            }

            lifeTimer = null;
            startDragPosition = GetTransform().position;

            IncreaseSize();
            ActivateObjectForDragging();

            if (OnBeginDragAction != null)
                OnBeginDragAction(this);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (Gameplay.Paused || Gameplay.Finished)
                return;

            if (!IfAvailableForTouchEvents() || isPaused)
                return;

            mashaAnimationManager.ResetIdleAnimationTimer();

            // Follows the pointer using Input.mousePosition converted by the main canvas camera,
            // with z forced to 0, rather than using eventData.
            Vector3 newPosition = GameEngine.GetInstance().mainCanvasCamera.ScreenToWorldPoint(Input.mousePosition);
            GetTransform().position = new Vector3(newPosition.x, newPosition.y, 0);

            if (OnDragAction != null)
                OnDragAction(this);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (Gameplay.Paused || Gameplay.Finished)
                return;

            if (!IfAvailableForTouchEvents() || isPaused)
                return;

            // When CheckJar returns false and the drag moved less than 100 units, the item snaps
            // back and counts as a click. From (0,0) to (60,70) is about 92, so it snaps back; to
            // (60,80) is exactly 100, which is not below the limit, so OnEndDragAction fires
            // instead.
            if (!jarManager.CheckJar(this, false) && Vector3.Distance(startDragPosition, GetTransform().position) < allowableMoveError)
            {
                GetTransform().position = startDragPosition;

                if (GetBerryTypes() == BerryTypes.Carrot)
                {
                }

                if (OnClickAction != null)
                    OnClickAction(this);
            }
            else
            {
                if (OnEndDragAction != null)
                    OnEndDragAction(this);
            }
        }
    }
}
