/*
 * Displays one game tile: its title, star thresholds for the current difficulty, earned stars,
 * lock state, required-star badge and picture, all read from the player's progress. It refreshes
 * on GameEvents for its own game. It also acts as the source of star-particle unlock animations,
 * either toward the next game tile or toward the next-difficulty tile after that tile is clicked.
 * Each animation yields until every particle it spawned has been destroyed, so callers can wait on
 * it with StartCoroutine. HitLocker clears the game's just-opened flag so that its lock
 * disappears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Project.Controllers;
using Project.Events;
using UnityEngine;

namespace Project.Views
{
    public class GameView : MonoBehaviour, IEventListener<GameEvent>, 
        IUnlockable
    {
        public static event Action<GameView> OnClick;

        [HideInInspector]
        public bool justOpened;

        [SerializeField]
        private Game game;

        [SerializeField]
        private GameObject titleHolder;

        [SerializeField]
        private StarsView starsHolder;

        [SerializeField]
        private GameObject requiredStarsHolder;

        [SerializeField]
        private GameObject closedView;

        [SerializeField]
        private GameObject openedView;

        /// <summary>
        /// When true, a just-opened game keeps showing its lock until HitLocker runs. When false,
        /// lock state follows only the opened flag.
        /// </summary>
        [SerializeField]
        private bool isListView = true;

        private int _activeParticles;
        private bool _diffViewClicked;
        private int _lockerCount;

        /// <summary>
        /// Ignores events for other games. BECAME_AVAILABLE swaps the overlays directly without
        /// re-reading progress.
        /// </summary>
        void IEventListener<GameEvent>.HandleEvent(GameEvent e)
        {
            if (e.Game != game)
            {
                return;
            }

            if (e.Special == GameEvent.RESULT_CHANGED)
            {
                UpdateView();
            }

            if (e.Special == GameEvent.BECAME_AVAILABLE)
            {
                UIHelper.Activate(closedView, false);
                UIHelper.Activate(openedView, true);
            }

        }

        public Vector3 GetLockerPosition()
        {
            return closedView.transform.position;
        }

        private void Start()
        {
            Collider collider = GetComponentInChildren<Collider>();
            if (collider != null)
            {
                UIHelper.AttachOnClick(collider.gameObject, HandleOnClick);
            }
            UpdateView();
        }

        private void HandleOnClick(GameObject obj)
        {
            // The candy dialog is shown before OnClick subscribers run.
            DialogCandy.Instance.ShowCandyDialog();
            if (OnClick != null)
            {
                OnClick(this);
            }
        }

        public Game Game
        {
            get
            {
                return game;
            }
            set
            {
                game = value;
            }
        }

        /// <summary>
        /// Each call clears this game's just-opened flag for the current difficulty, plays the lock
        /// sound and refreshes, so the lock is hidden when the game is opened.
        /// </summary>
        public void HitLocker()
        {
            _lockerCount++;
            if (_lockerCount >= 1)
            {
                App.Player.Progress.UpdateGameJustOpenedState(game.id, App.CurrentDifficulty, false);
                SoundManager.Instance.PlaySound("lockDisappear", false, false, false);
                UpdateView();
            }
        }

        private void OnEnable()
        {
            Notification<GameEvent>.AddListener(this);
        }

        private void OnDisable()
        {
            Notification<GameEvent>.RemoveListener(this);
        }

        public void UpdateView()
        {
            // A missing game shows a "?" title, zero scores and stars, and a locked tile with no
            // required-star badge.
            if (game == null)
            {
                UIHelper.SetText(titleHolder, "?");
                if (starsHolder != null)
                {
                    starsHolder.SetScores(new int[5]);
                    starsHolder.SetStars(0);
                }
                UIHelper.Activate(closedView, true);
                UIHelper.Activate(openedView, false);
                UIHelper.Activate(requiredStarsHolder, false);
                return;
            }

            GameResult playerResult = App.Player.Progress.GetGameResult(game.id);

            UIHelper.SetText(titleHolder, LocalizationController.GetText(game.title));

            if (starsHolder != null)
            {
                DifficultyParameters parameters = game.difficulty.GetParameters(App.CurrentDifficulty);
                starsHolder.SetScores(new int[]
                {
                    parameters.GetStarScore(1),
                    parameters.GetStarScore(2),
                    parameters.GetStarScore(3),
                    parameters.GetStarScore(4),
                    parameters.GetStarScore(5),
                });
                // Stars and the lock state below are all read for App.CurrentDifficulty.
                starsHolder.SetStars(playerResult.DifficultyLevels[App.CurrentDifficulty].stars);
            }

            bool isOpened = playerResult.DifficultyLevels[App.CurrentDifficulty].opened;
            justOpened = playerResult.DifficultyLevels[App.CurrentDifficulty].justOpened;

            if (!justOpened || !isListView)
            {
                UIHelper.Activate(closedView, !isOpened);
                UIHelper.Activate(openedView, isOpened);
            }
            else
            {
                UIHelper.Activate(closedView, true);
                UIHelper.Activate(openedView, false);
            }

            int requiredStars = App.GameManager.GetRequiredStars(game, App.CurrentDifficulty);

            // The badge is shown only when the game needs more than zero stars.
            UIHelper.Activate(requiredStarsHolder, requiredStars > 0);
            UIHelper.SetText(requiredStarsHolder, requiredStars.ToString());

            UIHelper.SetTexture(openedView, game.GetPicture());
        }

        /// <summary>
        /// Sends this tile's star particles toward the just-opened tile and yields until every one
        /// has been destroyed.
        /// </summary>
        public IEnumerator UnlockNextGame(GameView justOpenedGameView)
        {
           SoundManager.Instance.PlaySound("starsFly", false, false, false);
            _activeParticles = 0;
            List<UnlockParticleController> particles = starsHolder.InitUnlockParticles();
            foreach (UnlockParticleController particle in particles)
            {
                particle.SetTarget(justOpenedGameView);
                particle.OnDestroy += OnParticleDestroy;
            }

            _activeParticles = particles.Count;

            while (_activeParticles > 0)
            {
                yield return null;
            }
        }

        /// <summary>
        /// First yields until the difficulty tile is clicked, then plays the mode's sound and
        /// unsubscribes. It then sends star particles to that tile and waits for them in the same
        /// way.
        /// </summary>
        public IEnumerator UnlockNextDiffLevel(DifficultyGamelistView newDifficultyLevelView)
        {
            newDifficultyLevelView.OnClick += OnDifficultyClick;
            while (!_diffViewClicked)
            {
                yield return null;
            }

            if (newDifficultyLevelView.Mode == DifficultyMode.Normal)
            {
                SoundManager.Instance.PlaySound("openNormanDiff", false, false, false);
            }
            if (newDifficultyLevelView.Mode == DifficultyMode.Hard)
            {
                SoundManager.Instance.PlaySound("openHardDiff", false, false, false);
            }

            newDifficultyLevelView.OnClick -= OnDifficultyClick;

            _activeParticles = 0;
            List<UnlockParticleController> particles = starsHolder.InitUnlockParticles();
            foreach (UnlockParticleController particle in particles)
            {
                particle.SetTarget(newDifficultyLevelView);
                particle.OnDestroy += OnParticleDestroy;
            }

            _activeParticles = particles.Count;

            while (_activeParticles > 0)
            {
                yield return null;
            }
        }

        private void OnDifficultyClick(DifficultyGamelistView obj)
        {
            _diffViewClicked = true;
        }

        /// <summary>
        /// Decrements the in-flight count and unhooks itself so the same particle cannot decrement
        /// twice.
        /// </summary>
        private void OnParticleDestroy(UnlockParticleController c)
        {
            _activeParticles--;
            c.OnDestroy -= OnParticleDestroy;
        }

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
