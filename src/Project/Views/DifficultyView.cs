/*
 * Drives one difficulty-level tile: its star count, score label, lock overlay and the unlock
 * animation that plays the first time the level opens. Every enabled instance is kept in a static
 * list. Unlock particles use that list, sorted by mode, to find the previous level, and
 * SetCurrentDifficulty uses it to make one view active. Whether the level is opened or just opened
 * comes from App.Player.Progress. HitLocker clears the just-opened flag, and UpdateView then hides
 * the lock. An enclosing UICenterOnChild is used to centre the view and to update the selection
 * when centring finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Project.Avatars.Masha;
using Project.Events;
using UnityEngine;

namespace Project.Views
{
    public class DifficultyView : MonoBehaviour, IEventListener<GameEvent>, IUnlockable
    {
        public static event Action<DifficultyView> OnClick;
        public static event Action<DifficultyView> OnSelect;

        [HideInInspector]
        public bool isOpened;

        [SerializeField]
        private bool initWithCurrentLevel;

        [SerializeField]
        private DifficultyMode mode;

        [SerializeField]
        private GameObject titleHolder;

        [SerializeField]
        private StarsView starsHolder;

        [SerializeField]
        private UILabel scoreLabel;

        [SerializeField]
        private GameObject requiredStarsHolder;

        [SerializeField]
        private GameObject closedView;

        [SerializeField]
        private GameObject openedView;

		[SerializeField]
		private MashaAvatarController avatarController;

		/// <summary>
		/// Number of unlock particles still in flight. OpenThisDiffLevel waits until this reaches
		/// zero.
		/// </summary>
		private int _activeParticles;
        private int _lockerCount;

        public bool isSelected;
        public bool isActive;

        /// <summary>
        /// Every currently enabled DifficultyView. OnEnable adds to it and OnDisable removes from
        /// it.
        /// </summary>
        private static List<DifficultyView> views = new List<DifficultyView>();

        void IEventListener<GameEvent>.HandleEvent(GameEvent e)
        {
        }

        // Use this for initialization
        private void Start()
        {
            Collider collider = GetComponentInChildren<Collider>();
            if (collider != null)
            {
                UIHelper.AttachOnClick(collider.gameObject, HandleOnClick);
            }
            // Shows the level after the current difficulty. With types [Easy, Normal, Hard] and
            // current Normal, the loop picks Hard. The loop stops one short of the end, so if the
            // current difficulty is the last type, mode stays the current one.
            if (initWithCurrentLevel)
            {
                mode = App.CurrentDifficulty;
                for (int i = 0; i < App.GetDifficultiesTypes().Length - 1; i++)
                {
                    if (App.GetDifficultiesTypes()[i] == App.CurrentDifficulty)
                    {
                        mode = App.GetDifficultiesTypes()[i + 1];
                        break;
                    }
                }
				GetComponentInChildren<Project.Avatars.AvatarLoader>().SetAvatarMode(mode);
			}

			// A just-opened level stays locked until its unlock animation finishes and clears the
			// flag through HitLocker.
			if (App.Player.Progress.DifficultyLevelIsJustOpened(mode))
            {
                StartCoroutine(OpenThisDiffLevel());
            }

            UpdateView();

            if (!initWithCurrentLevel)
            {
                // Only the view for the current difficulty centres itself, and only once it is
                // known to be open. That is why this runs after UpdateView has set isOpened.
                if (mode == App.CurrentDifficulty && isOpened)
                {
                    UICenterOnChild cOnC = GetComponentInParent<UICenterOnChild>();
                    cOnC.CenterOn(gameObject.transform);
                }
            }
        }

        /// <summary>
        /// Plays an opening sound for Normal or Hard. It then sends star particles from the
        /// previous-difficulty view's stars holder to this view and yields until they have all been
        /// destroyed. The lowest view has no predecessor, so it unlocks at once through HitLocker.
        /// </summary>
        public IEnumerator OpenThisDiffLevel()
        {
            if (mode == DifficultyMode.Normal)
            {
                SoundManager.Instance.PlaySound("openNormanDiff", false, false, false);
            }
            if (mode == DifficultyMode.Hard)
            {
                SoundManager.Instance.PlaySound("openHardDiff", false, false, false);
            }
            // Sorts the shared list so that index minus one gives the next lower mode. For
            // example, sorted as [Easy, Normal], the Normal view's predecessor is the Easy view.
            views.Sort((x, y) => x.mode < y.mode ? -1 : 1);
            DifficultyView pastDifficultyView = null;
            if (views.IndexOf(this) - 1 >= 0)
            {
                pastDifficultyView = views[views.IndexOf(this) - 1];
            }
            if (pastDifficultyView == null)
            {
                HitLocker();
                yield break;
            }

            _activeParticles = 0;
            List<UnlockParticleController> particles = pastDifficultyView.starsHolder.InitUnlockParticles();
            foreach (UnlockParticleController particle in particles)
            {
                particle.SetTarget(this);
                particle.OnDestroy += OnParticleDestroy;
            }

            // The counter is set only after every particle is hooked up, so the wait loop below
            // starts from the full count. With no particles, it does not wait at all.
            _activeParticles = particles.Count;

            while (_activeParticles > 0)
            {
                yield return null;
            }

        }

        private void OnParticleDestroy(UnlockParticleController obj)
        {
            _activeParticles--;
            // Unsubscribes so that a pooled or reused particle does not decrement this counter
            // again.
            obj.OnDestroy -= OnParticleDestroy;
        }

        public void HitLocker()
        {
            // Each call ends up clearing the just-opened state. It records that state against the
            // first game name for this mode and then refreshes, which hides the lock overlay.
            _lockerCount++;
            if (_lockerCount >= 1)
            {
                var gameName = App.Player.Progress.GetGameNames()[0];
                App.Player.Progress.UpdateGameJustOpenedState(gameName, mode, false);
                UpdateView();
            }
        }

        /// <summary>
        /// Gives the world position of the lock overlay, for use by anything steering toward this
        /// view as an unlock target.
        /// </summary>
        public Vector3 GetLockerPosition()
        {
            return closedView.transform.position;
        }

        private void HandleOnClick(GameObject obj)
        {
            if (OnClick != null)
            {
                OnClick(this);
            }
        }

        /// <summary>
        /// Makes selectedView the only active view: every other enabled view is deactivated, which
        /// also clears its selection and stops its avatar animation.
        /// </summary>
        public static void SetCurrentDifficulty(DifficultyView selectedView)
        {
            if (views == null)
            {
                views = new List<DifficultyView>();
            }
            foreach (var v in views)
            {
                if (v != selectedView)
                {
                    v.SetActive(false);
                }
            }
            selectedView.SetActive(true);
        }

        /// <summary>
        /// Runs when the parent UICenterOnChild finishes centring. A view counts as selected only
        /// if it is also the active one.
        /// </summary>
        private void OnItemCentered()
        {
            isSelected = isActive;
        }

        /// <summary>
        /// Deactivating always drops the selection. The avatar animates only while the view is
        /// active.
        /// </summary>
        private void SetActive(bool state)
        {
            isActive = state;
            if (!isActive)
            {
                isSelected = false;
            }
            avatarController.isAnimationEnabled = state;
		}

        public DifficultyMode Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
            }
        }

        private void OnEnable()
        {
            UICenterOnChild cOnC = GetComponentInParent<UICenterOnChild>();
            if (cOnC != null)
            {
                cOnC.onFinished += OnItemCentered;
            }
            Notification<GameEvent>.AddListener(this);
            views.Add(this);
        }

        private void OnDisable()
        {
            UICenterOnChild cOnC = GetComponentInParent<UICenterOnChild>();
            if (cOnC != null)
            {
                cOnC.onFinished -= OnItemCentered;
            }
            Notification<GameEvent>.RemoveListener(this);
            views.Remove(this);
        }

        public void UpdateView()
        {
            // The star fraction is scaled to five display stars. For example, 30 of 60 stars gives
            // 2.5.
            int maxDifficultyStars = App.GameManager.GetTotalStarsCount();
            int diffStars = App.Player.Progress.GetDifficultyLevelStarsCount(mode);
            
            UIHelper.SetText(scoreLabel, diffStars + "/" + maxDifficultyStars);
            if (starsHolder != null)
            {
                starsHolder.SetStars(((float)diffStars / (float)maxDifficultyStars * 5.0f));
            }
            // The lock overlay is hidden only when the level is opened and no longer just opened,
            // so a newly opened level still looks locked until HitLocker runs.
            if (App.Player.Progress.DifficultyLevelIsOpened(mode) && !App.Player.Progress.DifficultyLevelIsJustOpened(mode))
            {
                UIHelper.Activate(closedView, false);
                isOpened = true;
            }
            else
            {
                UIHelper.Activate(closedView, true);
                isOpened = false;
            }
        }

        /// <summary>
        /// Finds the first GameView on target or its children, and returns null for a null target.
        /// </summary>
        public static GameView GetView(GameObject target)
        {
            if (target == null)
            {
                return null;
            }
            return target.GetComponentInChildren<GameView>();
        }
    }
}
