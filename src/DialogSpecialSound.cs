using UnityEngine;
using Project.Dialogs;

public class DialogSpecialSound : MonoBehaviour {
    public string SoundActionName;
    public void PlaySpecialSound()
    {
        SoundManager.Instance.PlaySound(SoundActionName);
    }
}
