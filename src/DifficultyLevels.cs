using UnityEngine;
using Project;

[System.Serializable]
public class DifficultyItem
{
	public string levelName;
	public Texture levelTexture;
}

[System.Serializable]
public class DifficultyLevels
{
	public DifficultyItem easy;
	public DifficultyItem normal;
	public DifficultyItem hard;
	
	public DifficultyItem GetItem(DifficultyMode mode)
	{
		if (mode == DifficultyMode.Hard)
		{
			return hard;
		}
			
		if (mode == DifficultyMode.Easy)
		{
			return easy;
		}
		return normal;
	}
}
