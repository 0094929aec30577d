// Stand-in for the Unity engine's uGUI: UnityEngine.UI widgets (text and images hold their values, Button.onClick fires)
// and UnityEngine.EventSystems pointer events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public partial class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}
	public partial class BaseEventData { }
	public partial class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) { }
	}
	public partial class EventSystem : UIBehaviour { }
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public partial class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}
	public partial class MaskableGraphic : Graphic { }
	public partial class Text : MaskableGraphic
	{
		public string text = "";
	}
	public partial class Image : MaskableGraphic
	{
		public float fillAmount = 1f;
	}

	public partial class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public bool IsInteractable() { return interactable && isActiveAndEnabled; }
	}
	public partial class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) onClick.Invoke(); }
	}
}
