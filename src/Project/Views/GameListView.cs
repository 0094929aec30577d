/*
 * Builds and animates a horizontal list of game tiles. ShowItems clears the container and creates
 * one GameView per game. After them it appends either a next-difficulty tile or, on Hard, a social
 * tile, then lays out the grid. ShowJustOpenedGames plays one unlock sequence. If a game was just
 * opened, stars fly to it from the tile before it. Otherwise stars fly from the last game tile to
 * the next-difficulty tile. Focusing is done by centring a child through the UICenterOnChild found
 * in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Views
{
    public class GameListView : MonoBehaviour
    {
        [SerializeField]
        private GameObject viewPrefab;
        [SerializeField]
        private GameObject newDifficultyLevelViewPrefab;
        [SerializeField]
        private GameObject socialViewPrefab;
        [SerializeField]
        private GameObject container;

        private UICenterOnChild _cOnC;
        /// <summary>
        /// GameViews in display order. The unlock logic uses index minus one to find the tile
        /// before a given one.
        /// </summary>
        private List<GameView> _gamesViews = new List<GameView>();
        private DifficultyGamelistView _newDifficultyLevelView;

        /// <summary>
        /// Not referenced in this class.
        /// </summary>
        public bool isLocked;

		private void Awake()
        {
            _cOnC = GetComponentInChildren<UICenterOnChild>();
        }

		public void ShowItems(Game[] items)
        {
            // Old children are removed first, so an early return below leaves the container empty
            // rather than stale.
            DestroyViews();
            _gamesViews.Clear();

            if (items == null)
            {
                return;
            }
            if (container == null)
            {
                return;
            }
            if (viewPrefab == null)
            {
                return;
            }

            foreach (Game game in items)
            {
                // A child without a GameView stays in the container but is not tracked.
                GameObject viewObj = NGUITools.AddChild(container, viewPrefab);
                GameView view = viewObj.GetComponent<GameView>();
                if (view != null)
                {
                    view.Game = game;
                    _gamesViews.Add(view);
                }
            }

            // Every level below Hard gets a next-difficulty tile after the games. Hard gets a
            // social tile instead.
            if (App.CurrentDifficulty != DifficultyMode.Hard)
            {
                if (newDifficultyLevelViewPrefab != null)
                {
                    GameObject difficultyObj = NGUITools.AddChild(container, newDifficultyLevelViewPrefab);
                    _newDifficultyLevelView = difficultyObj.GetComponent<DifficultyGamelistView>();
                }
            }
            else
            {
                if (socialViewPrefab != null)
                {
                    NGUITools.AddChild(container, socialViewPrefab);
                }
            }




            // The grid is repositioned after all children are added, so the new tiles are laid out
            // in one pass.
            UIGrid grid = container.GetComponent<UIGrid>();

            if (grid != null)
            {
                grid.Reposition();
            }
        }

        /// <summary>
        /// Handles only the first just-opened game. Its predecessor is the previous tracked tile,
        /// or null if it is first in the list. When no game is just opened, stars go from the last
        /// game tile to the next-difficulty tile.
        /// </summary>
        public void ShowJustOpenedGames()
        {
            bool hasJustOpened = false;

            foreach (GameView gameView in _gamesViews)
            {
                if (gameView.justOpened)
                {
                    hasJustOpened = true;
                    GameView pastView = null;
                    if (_gamesViews.IndexOf(gameView) - 1 >= 0)
                    {
                        pastView = _gamesViews[_gamesViews.IndexOf(gameView) - 1];
                    }

                    StartCoroutine(UnlockNewGame(pastView, gameView));
                    break;
                }

            }

            if (!hasJustOpened)
            {
                StartCoroutine(UnlockNewDiffLevel(_gamesViews[_gamesViews.Count - 1], _newDifficultyLevelView));
            }
        }

        private IEnumerator UnlockNewGame(GameView previousGameView, GameView justOpenedGameView)
        {
            // Scrolling is disabled during the unlock so the list cannot be dragged away
            // mid-animation. It is re-enabled after the new game is centred.
            GetComponent<UIScrollView>().enabled = false;
            if (previousGameView != null)
            {
                yield return StartCoroutine(previousGameView.UnlockNextGame(justOpenedGameView));
            }
            else
            {
                // The first tile has no neighbour to send stars from, so its lock is cleared
                // directly.
                justOpenedGameView.HitLocker();
            }
            FocusGame(justOpenedGameView.Game);
            GetComponent<UIScrollView>().enabled = true;
        }

        private IEnumerator UnlockNewDiffLevel(GameView previousGameView, DifficultyGamelistView newDifficultyLevelView)
        {
            yield return StartCoroutine(previousGameView.UnlockNextDiffLevel(newDifficultyLevelView));
        }

        public void FocusGame(Game game)
        {
            if (container == null)
            {
                return;
            }
            if (_cOnC == null)
            {
                return;
            }

            // No break, so if several children show the same game, the last one is centred.
            Transform gameTransform = null;
            foreach (Transform t in container.transform)
            {
                GameView view = t.gameObject.GetComponent<GameView>();
                if (view != null && view.Game == game)
                {
                    gameTransform = t;
                }
            }

            if (gameTransform != null)
            {
                _cOnC.CenterOn(gameTransform);
            }
        }

        public void FocusDiffLevel()
        {
            if (container == null)
            {
                return;
            }
            if (_cOnC == null)
            {
                return;
            }

            Transform diffTransform = _newDifficultyLevelView.transform;

            if (diffTransform != null)
            {
                _cOnC.CenterOn(diffTransform);
            }
        }

        /// <summary>
        /// A view counts as focused when its world x position is strictly between -0.1 and 0.1,
        /// which is close to the centre line.
        /// </summary>
        public bool IsFocused(GameView view)
        {
            if (view == null)
            {
                return false;
            }

            float x = view.transform.position.x;
            return (x > -0.1f) && (x < 0.1f);
        }

        private void DestroyViews()
        {
            if (container == null)
            {
                return;
            }

            // Children are collected first because destroying them while iterating the transform
            // would change the collection being enumerated.
            List<GameObject> childrenList = new List<GameObject>();

            foreach (Transform child in container.transform)
            {
                childrenList.Add(child.gameObject);
            }

            foreach (GameObject g in childrenList)
            {
                // DestroyImmediate removes children now. Destroy would defer this to the end of
                // the frame, and the old children would still be under the container when the grid
                // repositions.
                DestroyImmediate(g);
            }
        }
    }
}
