using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The creature's stomach: SetStomach shows the fill level for the spoonfuls eaten so far.
/// </summary>
public class StomachController : MonoBehaviour
{
	public List<GameObject> levels;

	public void SetStomach(int current, int total)
	{
		foreach (var level in levels)
		{
			level.SetActive(false);
		}
		// Same mapping as the pot: 3 of 9 with 4 levels gives index 1, the last spoonful the last level.
		int index = Mathf.Min((int)((float)current / total * levels.Count), levels.Count - 1);
		levels[index].SetActive(true);
	}
}
