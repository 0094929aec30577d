using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Class helps to determine which button was pressed
/// </summary>
public class BtnHandler : MonoBehaviour, IPointerDownHandler
{  

    /// <summary>
    /// Enum that includes all the "notes" (btns)
    /// </summary>
    public enum BtnType { BUTTON_01, BUTTON_02, BUTTON_03, BUTTON_04, NONE };

    /// <summary>
    /// Variable that keeps current button`s type
    /// </summary>
    [SerializeField] private BtnType btnType;



    /// <summary>
    /// Method that invokes when button has been pressed
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        // Each enum value is one on-screen note; BUTTON_01 to BUTTON_04 call listeners 00 to 03,
        // one lower than the name. NONE calls nothing.
        switch (btnType)
        {
            case BtnType.BUTTON_01:
                // The reaction comes on pointer down, not on release, so a note registers the
                // moment it is touched.
                Games.ZenvotoMusic.ObjectRefernces.gameManager.ClickOnButton00Listener(); 
                break;
            case BtnType.BUTTON_02:
                Games.ZenvotoMusic.ObjectRefernces.gameManager.ClickOnButton01Listener(); 
                break;
            case BtnType.BUTTON_03:
                Games.ZenvotoMusic.ObjectRefernces.gameManager.ClickOnButton02Listener(); 
                break;
            case BtnType.BUTTON_04:
                Games.ZenvotoMusic.ObjectRefernces.gameManager.ClickOnButton03Listener(); 
                break;
        }
    }
}
