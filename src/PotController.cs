using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pot the spoon is filled at (its trigger collider is what the spoon head touches). SetLevel shows
/// the level object for the spoonfuls taken so far, like BigPotController.
/// </summary>
public class PotController : MonoBehaviour
{
	public List<GameObject> levels;

	public void SetLevel(int current, int total)
	{
		foreach (var level in levels)
		{
			level.SetActive(false);
		}
		// 3 of 9 spoonfuls with 4 levels gives index 1; the last spoonful shows the last level.
		int index = Mathf.Min((int)((float)current / total * levels.Count), levels.Count - 1);
		levels[index].SetActive(true);
	}
}
