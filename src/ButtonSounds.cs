/*
 * Plays the SoundManager sound named by ActionName whenever this object receives an OnClick
 * message.
 */
using UnityEngine;

public class ButtonSounds : MonoBehaviour
{
    public string ActionName;

    void OnClick()
    {
        SoundManager.Instance.PlaySound(ActionName);
    }

}
