/*
 * On a pointer click, logs the debug message and plays the named sound through SoundManager. The
 * sound is skipped when no name is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SoundTrigger : MonoBehaviour, IPointerClickHandler
{
	[SerializeField]
	private string debugMessage;
	[SerializeField]
	private string soundName;

	public void PlaySound()
	{
		Debug.Log(string.Format("SOUND TRIGGER - {0}", debugMessage));

		if (!string.IsNullOrEmpty(soundName))
		{
			SoundManager.Instance.PlaySound(soundName, false, true, false);
		}
	}

	private void MouseUp()
	{
		PlaySound();
	}

	// Detect when Clicked
	public void OnPointerClick(PointerEventData eventData)
	{
		MouseUp();
	}
}
