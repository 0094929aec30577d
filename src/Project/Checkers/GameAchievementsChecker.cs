/*
 * Awards per-game achievements during a play session. While enabled, the component is registered
 * as a gameplay element. GameStart loads the achievements for the configured game. GameUpdate then
 * decides the timed ones each tick, and GameFinish decides the untimed ones at the end. Completing
 * an achievement records it in the player's progress, adds it to the global happened-events list
 * and sends a COMPLETED notification.
 */
using UnityEngine;
using System.Collections.Generic;
using Project.Events;
namespace Project.Checkers
{
    public class GameAchievementsChecker : MonoBehaviour, IGameplayElement
    {
        [SerializeField]
        private Game game;

        /// <summary>
        /// Holds the achievements still pending this session. Entries that are completed or failed
        /// are collected in _achievementToDelete and removed after each pass, because removing them
        /// inside the indexed loop would skip the next entry.
        /// </summary>
        private List<Achievement> _achievementToCheck = new List<Achievement>();
        private List<Achievement> _achievementToDelete = new List<Achievement>();

        void Start()
        {

        }

        void OnEnable()
        {
            Gameplay.AddElement(this);
        }

        void OnDisable()
        {
            Gameplay.RemoveElement(this);
        }

        public virtual void GameStart(IGameplayContext context)
        {
            _achievementToCheck.Clear();
            _achievementToCheck.AddRange(App.AchievementManager.GetAchievementsForGame(game));
        }

        public virtual void GameUpdate(IGameplayContext context)
        {
            for (int i = 0; i < _achievementToCheck.Count; i++)
            {
                Achievement achievement = _achievementToCheck[i];
                if (App.Player.Progress.AchievementIsCompleted(achievement.id))
                {
                    _achievementToDelete.Add(achievement);
                    continue;
                }

                if (achievement.actualTime == 0f)
                    continue; // checked when the game finishes

                // A timed achievement gets a single decision: once the session time exceeds
                // actualTime, it is either completed or dropped. The comparisons are strict, so
                // with scoreAmount 100 a score of 100 fails and 101 succeeds.
                if (context.Time.Value > achievement.actualTime)
                {
                    // If an item is set but its count is not high enough, the score test below
                    // still runs.
                    if (achievement.item != null && context.GetItemCount(achievement.item.id) > achievement.itemAmount)
                    {
                        CompleteAchievement(achievement);
                    }
                    else if (context.Score > achievement.scoreAmount)
                    {
                        CompleteAchievement(achievement);
                    }
                    else
                    {
                        _achievementToDelete.Add(achievement);
                    }
                }
            }
            if (_achievementToDelete.Count > 0)
            {
                foreach (Achievement achievement in _achievementToDelete)
                {
                    _achievementToCheck.Remove(achievement);
                }
                _achievementToDelete.Clear();
            }
        }

        /// <summary>
        /// Only achievements with an actualTime of zero or less are tested here; timed ones were
        /// already decided in GameUpdate.
        /// </summary>
        public virtual void GameFinish(IGameplayContext context)
        {
            for (int i = 0; i < _achievementToCheck.Count; i++)
            {
                Achievement achievement = _achievementToCheck[i];

                if (App.Player.Progress.AchievementIsCompleted(achievement.id))
                    continue;
                if (achievement.actualTime > 0f)
                    continue; // must be completed during the game

                if (achievement.item != null && context.GetItemCount(achievement.item.id) > achievement.itemAmount)
                {
                    CompleteAchievement(achievement);
                }
                else if (context.Score > achievement.scoreAmount)
                {
                    CompleteAchievement(achievement);
                }
            }
        }

        private void CompleteAchievement(Achievement achievement)
        {
            App.Player.Progress.CompleteAchievement(achievement.id);
            HappenedEvents.Global.CompletedAchievements.Add(achievement);
            Notification<AchievementEvent>.Notify(new AchievementEvent(achievement, AchievementEvent.COMPLETED));
        }
    }
}
