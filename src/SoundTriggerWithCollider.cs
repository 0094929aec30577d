using UnityEngine;

/// <summary>
/// Plays the named sound through SoundManager when Unity's OnMouseUp fires, which requires a
/// collider on this object. It always logs the debug message and skips the sound when no name is
/// set.
/// </summary>
public class SoundTriggerWithCollider : MonoBehaviour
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
            SoundManager.Instance.PlaySound(soundName, false, false, false);
        }
    }

    private void OnMouseUp()
    {
        PlaySound();
    }
}
