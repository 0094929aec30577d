/*
 * Reads hardware back and menu keys per platform. GetKeyDown is true only in the frame the key
 * goes down, so each press is reported once.
 */
using UnityEngine;

namespace Project {
    public class AppInput : IAppInput
    {
        public bool BackButtonPressed
        {
            get
            {
                // Back counts as Escape on Android or Backspace on the Windows player and editor.
                return AndroidBackButtonPressed() || StandaloneBackButtonPressed();
            }
        }

        public bool MenuButtonPressed
        {
            get 
            {
                // The menu key is reported only on Android.
                return Input.GetKeyDown(KeyCode.Menu) && Application.platform == RuntimePlatform.Android;
            }
        }

        private bool AndroidBackButtonPressed()
        {
            return Input.GetKeyDown(KeyCode.Escape) && Application.platform == RuntimePlatform.Android;
        }

        private bool StandaloneBackButtonPressed()
        {
            return Input.GetKeyDown(KeyCode.Backspace) && 
            (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor);
        }
    }
}
