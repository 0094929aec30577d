/*
 * A tappable mask that registers with Project.Gameplay while enabled and receives its GameStart
 * and GameUpdate callbacks. GameStart calls Destroy, which resets the mask to its rest position,
 * clears its timers and glow, and drops its manager references. The first GameUpdate in Gameplay
 * mode then fetches the managers and attaches the click listener again. A tap slides the mask
 * aside and stops it blocking raycasts. After 2 seconds GameUpdate slides it back, and
 * IfMovedAside keeps reporting true for a further 0.5. ShowGlowHelper attaches a glow effect that
 * GameUpdate removes after hideGlowDelay.
 */
using Games.MashaDumplings.Core;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.GameEngine.Managers.DumplingsManager;
using Games.MashaDumplings.GameEngine.Managers.GameManager;
using CYTEBEX;
using UnityEngine;
using UnityEngine.UI;
using BRITETIX_Timer = Games.MashaBerries.Core.BRITETIX_Timer;

namespace Games.MashaDumplings.Managers.CollectableObjectsManager.Controllers
{
    public class MaskController : MonoBehaviour, Project.IGameplayElement
    {

        private MoveTo3D hashMoveTo3D;
        private Vector3 defaultPosition;
        private float speed;
        /// <summary>
        /// Scaled by 100 in MoveAside, so a direction of (1,0,0) sends the mask 100 units to the
        /// right of its current spot.
        /// </summary>
        private Vector3 moveDirrection;
        private bool isMovedAside;
        private BRITETIX_Timer moveBackTimer;
        /// <summary>
        /// Created in Destroy. IfMovedAside reads it, so Destroy, which GameStart runs, must come
        /// before that call.
        /// </summary>
        private BRITETIX_Timer isMovedAsideTimer;
        private Button hashButton;
        private CanvasGroup hashCanvasGroup;
        private Image hashGlowImage;
        private Transform hashTransform;

        private GameObject hashGameObject;

        /// <summary>
        /// Set to 2 by Destroy, and used as the lifetime of the glow hint.
        /// </summary>
        private float hideGlowDelay;

        private GameEngine.Managers.GameManager.GameManager gameManager;
        private GameEngine.Managers.DumplingsManager.DumplingsManager dumplingsManager;
        private BRITETIX_Timer hideGlowHelperTimer;
        private EffectController effectController;

        /// <summary>
        /// Registration ties the GameStart, GameUpdate and GameFinish callbacks to the mask being
        /// enabled.
        /// </summary>
        void OnEnable()
        {
            Project.Gameplay.AddElement(this);
        }

        void OnDisable()
        {
            Project.Gameplay.RemoveElement(this);
        }

        void Awake()
        {
            // The rest position, captured before anything moves the mask. MoveBack and Destroy
            // both return here.
            defaultPosition = transform.localPosition;
        }

        public void GameStart(Project.IGameplayContext context)
        {
            Destroy();
        }

        public void GameUpdate(Project.IGameplayContext context)
        {
            if (GameEngine.GameEngine.GetInstance().GetGameMode() != (int)GameEngine.GameEngine.GameMode.Gameplay) { return; }

            // A null gameManager marks the mask as unbound. Destroy clears it and removes the
            // listener, so each game adds the listener exactly once.
            if (gameManager == null)
            {
                gameManager = GameEngine.GameEngine.GetInstance().GetManager<GameEngine.Managers.GameManager.GameManager>();
                dumplingsManager = GameEngine.GameEngine.GetInstance().GetManager<GameEngine.Managers.DumplingsManager.DumplingsManager>();
                GetButton().onClick.AddListener(ListenerPointerClick);
            }

            if (!gameManager.IfGameStarted()) { return; }

            // Both timers are polled here, and each handler clears its own timer so it fires only
            // once.
            if (moveBackTimer != null && moveBackTimer.IfReady())
            {
                MoveBack();
            }

            if (hideGlowHelperTimer != null && hideGlowHelperTimer.IfReady())
            {
                HideGlowHelper();
            }
        }

        public void GameFinish(Project.IGameplayContext context)
        {
        }

        public void Destroy()
        {
            // Resets the mask rather than destroying it. Only the MoveTo3D component is removed,
            // and GetMoveTo3D fetches or adds one again later.
            hideGlowDelay = 2;
            transform.localPosition = defaultPosition;

            isMovedAsideTimer = new BRITETIX_Timer();
            isMovedAside = false;
            GetButton().onClick.RemoveListener(ListenerPointerClick);
            GetCanvasGroup().blocksRaycasts = true;

            gameManager = null;
            dumplingsManager = null;

            hideGlowHelperTimer = null;
            GetGlowImage().gameObject.SetActive(false);

            if (hashMoveTo3D != null)
            {
                Destroy(hashMoveTo3D);
                hashMoveTo3D = null;
            }
        }

        public void ShowGlowHelper()
        {
            // Attaches the golden glow effect to the mask and schedules its removal after
            // hideGlowDelay.
            effectController = HelperEffects.GetEffect(HelperEffects.EffectType.GOLDEN_GLOW, GetTransform(), Vector3.zero, 300).SetLayer("CanvasUI1");
            hideGlowHelperTimer = new BRITETIX_Timer().Wait(hideGlowDelay);
        }

        public void HideGlowHelper()
        {
            hideGlowHelperTimer = null;
            if (effectController != null)
            {
                effectController.Destroy();
                effectController = null;
            }
        }

        public Vector3 GetDefaultPosition()
        {
            return defaultPosition;
        }

        public void MoveAside()
        {
            // Schedules the automatic return 2 after the mask moves aside.
            moveBackTimer = new BRITETIX_Timer().Wait(2);

            isMovedAside = true;
            GetCanvasGroup().blocksRaycasts = false;
            // The target is offset from the current local position, not from defaultPosition.
            GetMoveTo3D().MoveToStart(transform.localPosition + moveDirrection * 100, speed, true);
        }

        public void SetMoveDirrection(Vector3 value)
        {
            moveDirrection = value;
        }

        public void SetSpeed(float value)
        {
            speed = value;
        }

        public void MoveBack()
        {
            moveBackTimer = null;

            isMovedAside = false;
            // Re-arms the timer made in Destroy, so IfMovedAside stays true for 0.5 after the
            // return starts.
            isMovedAsideTimer.Wait(0.5f);
            GetCanvasGroup().blocksRaycasts = true;
            GetMoveTo3D().MoveToStart(defaultPosition, speed, true);
        }

        private void ListenerPointerClick()
        {
            if (GameEngine.GameEngine.GetInstance().GetGameMode() != (int)GameEngine.GameEngine.GameMode.Gameplay) { return; }

            // Taps are ignored while the mask is already aside or the game has not started.
            if (isMovedAside || !gameManager.IfGameStarted()) { return; }

            dumplingsManager.CheckDumplingClick();
            dumplingsManager.DeactivateWrongTouchDetector();

            MoveAside();
        }

        public Button GetButton()
        {
            return hashButton ?? (hashButton = GetComponent<Button>());
        }

        public CanvasGroup GetCanvasGroup()
        {
            return hashCanvasGroup ?? (hashCanvasGroup = GetComponent<CanvasGroup>());
        }

        public bool IfMovedAside()
        {
            // Returns true while the mask is aside and during the grace period. For example, after
            // MoveBack at time t it keeps returning true until t + 0.5.
            return isMovedAside || !isMovedAsideTimer.IfReady();
        }

        public MoveTo3D GetMoveTo3D()
        {
            return hashMoveTo3D ?? (hashMoveTo3D = GetComponent<MoveTo3D>() ?? gameObject.AddComponent<MoveTo3D>());
        }

        public Image GetGlowImage()
        {
            // Caches the Image on the child named Glow.
            return hashGlowImage ?? (hashGlowImage = BRITETIX_Helper.FindChildByName(GetTransform(), "Glow").GetComponent<Image>());
        }

        public Transform GetTransform()
        {
            return hashTransform ?? (hashTransform = transform);
        }

        public GameObject GetGameObject()
        {
            return hashGameObject ?? (hashGameObject = gameObject);
        }
    }
}
