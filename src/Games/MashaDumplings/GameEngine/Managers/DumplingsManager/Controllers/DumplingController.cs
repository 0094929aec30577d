/*
 * A tappable UI dumpling that slides in, waits out a life timer, and is either hidden and
 * destroyed when time runs out or, when tapped, collected or consumed. All movement goes through
 * one cached MoveTo3D component. Its stop event reads taskType to decide whether the dumpling is
 * destroyed after a Hide or a MoveToPan flight, or stays in place after a Show. The spawner
 * configures it through the chained Set* methods and then calls Show. The golden and timer flags
 * must be set before Unity runs Start, because Start reads them to attach the glow effect.
 * OnCollectEvent fires at the moment of the tap, and OnDestroyEvent fires just before the
 * GameObject is destroyed.
 */
using Games.MashaDumplings.Core;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.GameEngine.Managers.GameManager;
using Games.MashaDumplings.GameEngine.Managers.MashaAnimationManager;
using Games.MashaDumplings.UI;
using CYTEBEX;
using UnityEngine;
using UnityEngine.UI;
using BRITETIX_Timer = Games.MashaBerries.Core.BRITETIX_Timer;

namespace Games.MashaDumplings.GameEngine.Managers.DumplingsManager.Controllers
{
    public class DumplingController : MonoBehaviour
    {
        /// <summary>
        /// Both events pass the controller itself, so one handler can serve many dumplings.
        /// </summary>
        public delegate void DumplingControllerEvents(DumplingController script);

        public event DumplingControllerEvents OnDestroyEvent;

        public event DumplingControllerEvents OnCollectEvent;

        /// <summary>
        /// These defaults hold unless SetShowSpeed, SetHideSpeed or SetMoveToPanSpeed replaces
        /// them, and each is passed as the speed argument of MoveToStart.
        /// </summary>
        float showSpeed = 0.3f;

        float hideSpeed = 0.3f;

        float moveToPanSpeed = 3;

        /// <summary>
        /// The cached references below are filled lazily by the Get* accessors near the end of the
        /// class.
        /// </summary>
        private Transform hashTransform;

        GameObject hashGameObject;

        MoveTo3D hashMoveTo3D;

        private RectTransform hashRectTransform;

        private ScaleChange hashScaleChange;

        /// <summary>
        /// Stays null until SetLifeTimer is called. While it is null, FixedUpdate never expires the
        /// dumpling and ListenerClickEvent ignores taps. MoveToPan sets it back to null.
        /// </summary>
        BRITETIX_Timer lifeTimer;

        private float lifeTime;

        private PanelDumplingsFull panelDumplingsFull;
        private PanelPan panelPan;

        private GameManager.GameManager gameManager;
        private DumplingsManager dumplingsManager;
        private MashaAnimationManager.MashaAnimationManager mashaAnimationManager;

        private Vector3 hidePosition;
        private bool isGolden;
        /// <summary>
        /// Stored by SetSpawnPosition, and public so other code can read which spawn slot this
        /// dumpling occupies.
        /// </summary>
        public PanelDumplings.SpawnPosition spawnPosition;
        private bool isTimer;
        private bool isCollected;

        /// <summary>
        /// Starts as None. ListenerMovingStop acts only when this is Hide or MoveToPan.
        /// </summary>
        TaskType taskType;

        void Awake()
        {
            // These subscriptions are undone in Destroy. Both places go through GetMoveTo3D, so
            // they reach the same component instance.
            GetMoveTo3D().OnMovingInterruption += ListenerMovingInterruption;
            GetMoveTo3D().OnMovingStart += ListenerMovingStart;
            GetMoveTo3D().OnMovingStop += ListenerMovingStop;

            panelDumplingsFull = GameEngine.GetInstance().GetPanel<PanelDumplingsFull>();
            panelPan = GameEngine.GetInstance().GetPanel<PanelPan>();
            gameManager = GameEngine.GetInstance().GetManager<GameManager.GameManager>();
            dumplingsManager = GameEngine.GetInstance().GetManager<DumplingsManager>();
            mashaAnimationManager = GameEngine.GetInstance().GetManager<MashaAnimationManager.MashaAnimationManager>();

            GetComponent<Button>().onClick.AddListener(ListenerClickEvent);

            // The Glow child image is visible on every difficulty except Hard.
            transform.FindChild("Glow").GetComponent<Image>().enabled = (Project.App.CurrentDifficulty != Project.DifficultyMode.Hard);
        }

        public void SetScale(float size)
        {
            // The scale is multiplied rather than assigned, so calls compound: SetScale(0.5) twice
            // leaves the dumpling at 0.25 of its prefab scale.
            transform.localScale *= size;
        }

        public void SetSpawnPosition(PanelDumplings.SpawnPosition spawnPosition)
        {
            this.spawnPosition = spawnPosition;
        }

        void Start()
        {
            if (IfTimer())
            {
                HelperEffects.GetEffect(HelperEffects.EffectType.CLOCK_GLOW, GetTransform(), Vector3.zero, 200).SetLayer("CanvasUI1");

            }
            if (IfGolden())
            {
                HelperEffects.GetEffect(HelperEffects.EffectType.GOLDEN_GLOW, GetTransform(), Vector3.zero, 200).SetLayer("CanvasUI1");
            }
        }

        void FixedUpdate()
        {
            // The expiry check is skipped while the game is paused, finished or not yet started.
            if (Project.Gameplay.Paused || Project.Gameplay.Finished || !gameManager.IfGameStarted()) { return; }

            // The Hide guard matters because the timer stays ready after it expires. Without the
            // guard, every following tick would replay the sounds and restart the hide movement.
            if (taskType != TaskType.Hide && lifeTimer != null && lifeTimer.IfReady())
            {
                SoundManager.Instance.PlaySound("dumplHide", false, false, false);
                if (isGolden)
                {
                    SoundManager.Instance.PlaySound("godlenDumplDisappear", true, false, false);
                }

                if (isTimer)
                {
                    SoundManager.Instance.PlaySound("clock_disappear", false, false, false);
                }
                // Only golden and timer dumplings make the character look sad when they are
                // missed.
                if(IfGolden() || IfTimer())
                {
                    mashaAnimationManager.PlayRandomSadAnimation(0.2f);
                }
                Hide();
            }
        }

        /// <summary>
        /// Listeners are told first, while the object is still alive. Then the movement handlers
        /// are detached, and then the GameObject itself is destroyed through
        /// UnityEngine.Object.Destroy.
        /// </summary>
        public void Destroy()
        {
			if (OnDestroyEvent != null) { OnDestroyEvent(this); }

            GetMoveTo3D().OnMovingInterruption -= ListenerMovingInterruption;
            GetMoveTo3D().OnMovingStart -= ListenerMovingStart;
            GetMoveTo3D().OnMovingStop -= ListenerMovingStop;

            Destroy(GetGameObject());
        }
        public void Hide()
        {
            taskType = TaskType.Hide;
            // When this movement stops, ListenerMovingStop sees Hide and destroys the dumpling.
            GetMoveTo3D().MoveToStart(hidePosition, hideSpeed, true);
        }

        public void Show(Vector3 position)
        {
            taskType = TaskType.Show;
            // ListenerMovingStop ignores the Show task, so the dumpling stays at position until it
            // is hidden or tapped.
            GetMoveTo3D().MoveToStart(position, showSpeed, true);

        }

        private void MoveToPan()
        {
            // Clearing the timer means a collected dumpling can't expire mid-flight, and further
            // taps are rejected.
            lifeTimer = null;
            GetMoveTo3D().MoveToStart(panelPan.GetPan().position, moveToPanSpeed, false);
            taskType = TaskType.MoveToPan;
        }

        private bool IfGolden()
        {
            return isGolden;
        }

        public bool IfTimer()
        {
            return isTimer;
        }

        public bool IfCollected()
        {
            return isCollected;
        }

        public void PauseLifeTimer()
        {
            if (lifeTimer != null) { lifeTimer.Pause(); }
        }

        public void ResumeLifeTimer()
        {
            if (lifeTimer != null) { lifeTimer.Resume(); }
        }

        public void ActivateClickEvent()
        {
            ListenerClickEvent();
        }

        private void ListenerMovingInterruption(MoveTo3D script)
        {

        }

        private void ListenerMovingStart(MoveTo3D script)
        {

        }

        /// <summary>
        /// A dumpling that reaches the pan leaves a bulk effect at its local position in the
        /// parent, removed by Destroy(2). A hidden dumpling is destroyed without any effect.
        /// </summary>
        private void ListenerMovingStop(MoveTo3D script)
        {
            if (taskType == TaskType.Hide || taskType == TaskType.MoveToPan)
            {
                if (taskType == TaskType.MoveToPan)
                {
                    var effectController = HelperEffects.GetEffect(HelperEffects.EffectType.BULK_PELMEN, GetTransform().parent, GetTransform().localPosition + new Vector3(0, 0) , 150).SetLayer("UI").SetOrderInLayer(4);
                    effectController.Destroy(2);
                }

                Destroy();
            }
        }

        private void ListenerClickEvent()
        {
            // Taps are ignored before SetLifeTimer is called, while the timer is paused, and once
            // the flight to the pan has begun.
            if (lifeTimer == null || lifeTimer.IfPaused()) return;
            if (taskType == TaskType.MoveToPan) return;

            dumplingsManager.DeactivateWrongTouchDetector();
            mashaAnimationManager.ResetIdleAnimationTimer();

            // Both special kinds make the character react happily before their separate handling
            // below.
            if (isTimer || IfGolden())
            {
                mashaAnimationManager.PlayRandomFunnyAnimation(0.2f);
            }

            // A timer dumpling adds 5 through AddTime and is destroyed on the spot. It never flies
            // to the pan, earns no points, leaves isCollected false and raises no OnCollectEvent.
            if (isTimer)
            {
                SoundManager.Instance.PlaySound("clockCandy_taken", false, false, false);
                var effectController = HelperEffects.GetEffect(HelperEffects.EffectType.TAP_CLOCK, GetTransform().parent, GetTransform().localPosition , 115).SetLayer("UI").SetOrderInLayer(4);
                effectController.Destroy(2);
                gameManager.AddTime(5);
                Destroy();
                return;
            }
            if (IfGolden())
            {
                var effectController = HelperEffects.GetEffect(HelperEffects.EffectType.TAP_GOLDEN, GetTransform().parent, GetTransform().localPosition, 115).SetLayer("UI").SetOrderInLayer(4);
                effectController.Destroy(2);
            }

            // Reparenting happens before MoveToPan reads the pan position, so the flight starts
            // from the new parent.
            GetTransform().SetParent(panelDumplingsFull.GetTransform());
            MoveToPan();

            if(!IfTimer() && !IfGolden())
            {
                SoundManager.Instance.PlaySound("tookDumpl", false, false, false);
            }
            // A golden dumpling scores 50 points and a normal one scores 10.
            gameManager.AddPoints(IfGolden() ? 50 : 10);

            // Collection is signalled at tap time. OnDestroyEvent comes later, when the flight
            // reaches the pan.
            isCollected = true;
            if (OnCollectEvent != null) { OnCollectEvent(this); }
        }

        public void ActivateTimerBehaviour()
        {
            isTimer = true;
        }

        /// <summary>
        /// This replaces any existing timer, and lifeTime keeps the value that was passed.
        /// </summary>
        public DumplingController SetLifeTimer(float value)
        {
            this.lifeTime = value;
            this.lifeTimer = new BRITETIX_Timer().Wait(lifeTime);
            return this;
        }

        public DumplingController SetHidePosition(Vector3 value)
        {
            this.hidePosition = value;
            return this;
        }

        public DumplingController SetGolden(bool value)
        {
            this.isGolden = value;
            return this;
        }

        public DumplingController SetShowSpeed(float value)
        {
            this.showSpeed = value;
            return this;
        }

        public DumplingController SetHideSpeed(float value)
        {
            this.hideSpeed = value;
            return this;
        }

        public DumplingController SetMoveToPanSpeed(float value)
        {
            this.moveToPanSpeed = value;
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

        public MoveTo3D GetMoveTo3D()
        {
            // Reuses a MoveTo3D already on the object or adds one, then caches it.
            return hashMoveTo3D ?? (hashMoveTo3D = GetGameObject().GetComponent<MoveTo3D>() ?? GetGameObject().AddComponent<MoveTo3D>());
        }

        public ScaleChange GetScaleChange()
        {
            return hashScaleChange ?? (hashScaleChange = GetGameObject().GetComponent<ScaleChange>() ?? GetGameObject().AddComponent<ScaleChange>());
        }

        public RectTransform GetRectTransform()
        {
            return hashRectTransform ?? (hashRectTransform = GetComponent<RectTransform>());
        }

        /// <summary>
        /// Selects the reaction in ListenerMovingStop and blocks re-expiry and double taps.
        /// </summary>
        private enum TaskType
        {
            None, Show, Hide, MoveToPan
        }
    }
}
