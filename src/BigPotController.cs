/*
 * Each DecreaseLevel call, until maxLevel is reached, advances _currentLevel and shows only
 * levels[current / maxLevel * count], clamped to the last entry. For example, maxLevel 4 with 3
 * objects shows 0, 1, 2, 2.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BigPotController : MonoBehaviour
{
    private int _currentLevel;
    public int maxLevel;

    public List<GameObject> levels;

    public bool IsFinished
    {
        get { Debug.Log(_currentLevel + "  " + maxLevel); return _currentLevel >= maxLevel; }
    }


    bool _isFinished;

    public void DecreaseLevel()
    {
        if (!IsFinished)
        {
            foreach (var level in levels)
            {
                level.SetActive(false);
            }
            _currentLevel++;
            int index = Mathf.Min((int)((float)_currentLevel / (float)maxLevel *
                levels.Count), levels.Count - 1);
            levels[index].SetActive(true);
        }
    }
}
