/*
 * Switches a start button between usable and locked states, and plays a click sound for each
 * state. It needs a FlashingController on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartButtonController : MonoBehaviour
{
	[SerializeField] private UIButton button; 
	[SerializeField] private UISprite locker; 
	
	public void UpdateState(bool state)
	{
		// When enabled, the button shows Normal, accepts clicks, flashes and hides the locker
		// sprite. When disabled, it shows Disabled, stops flashing and shows the locker.
		button.SetState(state ? UIButtonColor.State.Normal:UIButtonColor.State.Disabled,false);
	    button.isEnabled = state;
	    if (state)
	    {
	        GetComponent<FlashingController>().StartFlashing(0f);
	    }
	    else
	    {
            GetComponent<FlashingController>().StopFlashing();
	    }
		locker.gameObject.SetActive(!state);
	}

	public void OnClick()
	{
		SoundManager.Instance.PlaySound("start_button", false, true, false, 1f ); 
	}
	
    public void OnDisabledClick()
    {
        SoundManager.Instance.PlaySound("startClosed_button", false, true, false, 1f);
    }
}
