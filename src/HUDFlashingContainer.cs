/*
 * Stores the last awakened instance in a static field so that other code, such as the restart
 * button, can reach its two HUD flashing controllers.
 */
using UnityEngine;
using Project;

public class HUDFlashingContainer : MonoBehaviour
{
	static HUDFlashingContainer _instance;

	public static HUDFlashingContainer Instance
	{
		get
		{		
			if(_instance != null)
			{
				return _instance as HUDFlashingContainer;
			}
			return null;
		}
	}

	[SerializeField]
	public FlashingController onGameClick;

	[SerializeField]
	public FlashingController onIdle;
	
	void Awake ()
	{
		_instance = this;
	}
}
