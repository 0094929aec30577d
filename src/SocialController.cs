/*
 * Publishes each game's best score to its leaderboard once per run. A sync starts on a "Connected"
 * message and on every level load. For each game in the player's progress it takes the highest
 * score across all difficulty modes and publishes it when that score is above zero. A full pass
 * sets _syncCompleted, so later triggers do nothing. An exception is logged and leaves the flag
 * unset, so the next trigger tries again.
 */
using UnityEngine;
using Project;
using Project.Events;

public class SocialController : MonoBehaviour {
    private bool _syncCompleted = false;
    private bool _syncInprogress = false;
    // Use this for initialization
    void Start () 
    {
        DontDestroyOnLoad(this);
        Debug.Log("SocialController is ready");
        _syncInprogress = false;
	}

    /// <summary>
    /// "Suspended" and "Failed" are accepted but do nothing.
    /// </summary>
    public void ConnectionCallback(string message)
    {
        switch (message)
        {
            case "Connected":
                SyncProgress();
                break;
            case "Suspended":
                break;
            case "Failed":
                break;
        }
    }

    void OnLevelWasLoaded(int level)
    {
        SyncProgress();
    }
    

    void SyncProgress()
    {
        if (!_syncCompleted && !_syncInprogress)
        {
            try
            {
                _syncInprogress = true;

                string[] gameNames = App.Player.Progress.GetGameNames();
                foreach (string name in gameNames)
                {
                    Game game = App.GameManager.GetGame(name);

                    GameResult result = App.Player.Progress.GetGameResult(name);

                    DifficultyMode[] difficulties = App.GetDifficultiesTypes();

                    // For example, scores of 0, 120 and 80 publish 120, and a game with all zero
                    // scores publishes nothing.
                    long bestResult = 0;
                    foreach (DifficultyMode difficultyMode in difficulties)
                    {
                        LevelResult levelResult = result.DifficultyLevels[difficultyMode];

                        if (levelResult.score > bestResult)
                        {
                            bestResult = levelResult.score;
                        }
                    }

                    if(bestResult > 0)
                    {
                        SocialManager.PublishScore(game.leaderBoardName, bestResult);
                    }
                }
                _syncCompleted = true;
            }
            catch (System.Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        // Cleared after every call, whether or not a pass ran.
        _syncInprogress = false;
    }
}
