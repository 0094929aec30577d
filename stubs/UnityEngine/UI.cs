// Stand-in for the Unity engine's uGUI: UnityEngine.UI widgets (text and images hold their values, Button.onClick fires),
// UnityEngine.EventSystems pointer events, and Canvas.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public partial class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public bool overrideSorting;
		public float scaleFactor = 1f;
		public static void ForceUpdateCanvases() { }
	}
}

namespace UnityEngine.EventSystems
{
	public partial class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}
	public partial class BaseEventData { public GameObject selectedObject; public void Use() { used = true; } public bool used { get; private set; } }
	public partial class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }
		public PointerEventData(EventSystem eventSystem) { }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public int pointerId { get; set; }
		public int clickCount { get; set; }
		public InputButton button { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public GameObject pointerEnter { get; set; }
		public Camera pressEventCamera { get; set; }
		public Camera enterEventCamera { get; set; }
		public bool dragging { get; set; }
	}
	public partial class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject go) { currentSelectedGameObject = go; }
		public bool IsPointerOverGameObject() { return false; }
		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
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
		public Material material;
		public bool raycastTarget = true;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
		public void CrossFadeColor(Color target, float duration, bool ignoreTimeScale, bool useAlpha) { color = target; }
		public virtual void SetAllDirty() { }
		public virtual void SetNativeSize() { }
	}
	public partial class MaskableGraphic : Graphic { public bool maskable = true; }
	public partial class Text : MaskableGraphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool supportRichText = true, resizeTextForBestFit;
		public float lineSpacing = 1f;
	}
	public partial class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public Sprite sprite;
		public Sprite overrideSprite;
		public Type type;
		public FillMethod fillMethod;
		public float fillAmount = 1f;
		public bool fillClockwise = true, preserveAspect;
		public int fillOrigin;
	}
	public partial class RawImage : MaskableGraphic { public Texture texture; public Rect uvRect = new Rect(0, 0, 1, 1); }
	public partial class Mask : UIBehaviour { public bool showMaskGraphic = true; }
	public partial class RectMask2D : UIBehaviour { }

	public partial class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
		public bool IsInteractable() { return interactable && isActiveAndEnabled; }
		public virtual void Select() { }
	}
	public partial class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) onClick.Invoke(); }
	}
	public partial class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		public ToggleGroup group;
		bool m_IsOn;
		public bool isOn { get { return m_IsOn; } set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); } }
		public void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) isOn = !isOn; }
	}
	public partial class ToggleGroup : UIBehaviour { public bool allowSwitchOff; }
	public partial class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue, maxValue = 1f;
		public bool wholeNumbers;
		float m_Value;
		public float value { get { return m_Value; } set { float v = Mathf.Clamp(value, minValue, maxValue); if (wholeNumbers) v = Mathf.Round(v); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); } }
		public float normalizedValue { get { return Mathf.InverseLerp(minValue, maxValue, value); } set { this.value = Mathf.Lerp(minValue, maxValue, value); } }
	}
	public partial class InputField : Selectable
	{
		public string text = "";
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		public SubmitEvent onEndEdit = new SubmitEvent();
	}
	public partial class ScrollRect : UIBehaviour { public RectTransform content; public Vector2 normalizedPosition; public float horizontalNormalizedPosition, verticalNormalizedPosition; public bool horizontal = true, vertical = true; }
	public partial class LayoutElement : UIBehaviour { public float minWidth, minHeight, preferredWidth, preferredHeight, flexibleWidth, flexibleHeight; public bool ignoreLayout; }
	public partial class CanvasScaler : UIBehaviour { public Vector2 referenceResolution = new Vector2(800, 600); }
	public partial class GraphicRaycaster : UIBehaviour { }
	public partial class Outline : UIBehaviour { public Color effectColor; }
	public partial class Shadow : UIBehaviour { public Color effectColor; }
}
