/*
 * A pointer press on this object sets the river game's static right-click-zone flag to true.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using CYTEBEX.ValnoRio;

public class RiverRightZoneClick : MonoBehaviour, IPointerDownHandler
{
	private void MouseUp()
	{
		mm_riverGameRules.isRightClickZone = true;
	}

	// Detect when Clicked
	public void OnPointerDown(PointerEventData eventData)
	{
		MouseUp();
	}
}
