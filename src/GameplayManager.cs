using UnityEngine;

/// <summary>
/// Scene singleton that shades the scene behind an item brought to the front.
/// </summary>
public class GameplayManager : MonoBehaviour
{
	public GameObject foregroundScreen;

	private static GameplayManager _instance;

	public static GameplayManager GetInstance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	public void ShowForegroundScreen()
	{
		foregroundScreen.SetActive(true);
	}

	public void HideForegroundScreen()
	{
		foregroundScreen.SetActive(false);
	}
}
