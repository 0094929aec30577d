using Games.MashaDumplings.GameEngine.Managers.GameManager;
using UnityEngine;
using UnityEngine.UI;
using BRITETIX_Timer = Games.MashaBerries.Core.BRITETIX_Timer;

namespace Games.MashaDumplings.GameEngine.Managers.TimerManager.Controllers
{
    /**
	 * Class <c>TimerController</c> is a component specifying the logic of player timer.
	 * 
	 * It allows you to get logic control and extended capabilities from standard Unity components.
	 */
    public class TimerController : MonoBehaviour
	{
		/// <summary>
		/// Subscribers receive the controller being destroyed, so a list owner can remove that
		/// exact instance.
		/// </summary>
		public delegate void TimerControllerEvents(TimerController script);
		public event TimerControllerEvents OnDestroyEvent;

		private GameManager.GameManager gameManager;

		private Transform hashTransform;
		private GameObject hashGameObject;
		private Core.MoveTo3D hashMoveTo3D;
		private Core.ScaleChange hashScaleChange;
		private Image hashImage;
		private RectTransform hashRectTransform;
		private Button hashButton;
		private BRITETIX_Timer lifeTimer;

		// [MonoBehaviour] Function specific to Unity Engine. Called when the script instance is being loaded.
		private void Awake() {
			// The game manager is looked up once here; a click before Awake has run would have no
			// manager to add time to.
			gameManager = GameEngine.GetInstance().GetManager<GameManager.GameManager>();
			GetButton().onClick.AddListener(ListenerClickEvent);
			// The real size is read before it is zeroed, so the scale-in animation has a target to
			// grow back to.
			Vector2 origSize = GetRectTransform().sizeDelta;
			GetRectTransform().sizeDelta = new Vector2(0, 0);
			// The model starts at zero size and grows to its original size over 0.3 seconds.
			GetScaleChange().Activate(GetRectTransform(), new Vector2(), origSize, true, 0.3f);
		}

		// [MonoBehaviour] Function specific to Unity Engine. Called on the frame when a script is enabled 
		// just before any of the Update methods are called the first time.
		void Start() {
		}

		// [MonoBehaviour] Function specific to Unity Engine. Called every frame at predefined intervals from parameters.
		void FixedUpdate() {
			// Without a life timer the controller never expires on its own; it stays until clicked
			// or destroyed from outside.
			if (lifeTimer != null && lifeTimer.IfReady()) {
				Destroy();
			}
		}

		// Method <c>Destroy</c> destroying the timer controller.
		public void Destroy() {
			// Listeners are told before the object is destroyed, so they still see a live
			// controller.
			if (OnDestroyEvent != null)
				OnDestroyEvent(this);
			Object.Destroy(GetGameObject());
		}

		// Method <c>PauseLifeTimer</c> pauses the life timer.
		public void PauseLifeTimer() {
			if (lifeTimer != null) {
				lifeTimer.Pause();
			}
		}

		// Method <c>ResumeLifeTimer</c> resumes the life timer.
		public void ResumeLifeTimer() {
			if (lifeTimer != null) {
				lifeTimer.Resume();
			}
		}

		// Method <c>ListenerClickEvent</c> triggers on click on timer.
		private void ListenerClickEvent() {
			// Clicks are ignored while the life timer is paused or before it is set, so a paused
			// game cannot collect bonus time.
			if (lifeTimer == null || lifeTimer.IfPaused())
				return;
			// Each collected bonus timer adds five seconds to the game clock, then removes itself.
			gameManager.AddTime(5);
			Destroy();
		}

		// Function <c>SetLifeTimer</c> sets the life time of the timer controller.
		public TimerController SetLifeTimer(float value) {
			// Replaces any earlier life timer, so calling this again restarts the countdown from
			// the new value.
			lifeTimer = new BRITETIX_Timer().Wait(value);
			return this;
		}

		// Function <c>GetTransform</c> returns variable with UnityEngine.Transform type (with hash support).
		public Transform GetTransform() {
			return hashTransform ?? (hashTransform = transform);
		}

		// Function <c>GetGameObject</c> returns variable with UnityEngine.GameObject type (with hash support).
		public GameObject GetGameObject() {
			return hashGameObject ?? (hashGameObject = gameObject);
		}

		// Function <c>GetMoveTo3D</c> returns custom variable for movement (with hash support).
		public Core.MoveTo3D GetMoveTo3D() {
			// An existing component is reused; one is added only when the object has none.
			return hashMoveTo3D ?? (hashMoveTo3D = GetGameObject().GetComponent<Core.MoveTo3D>() ?? GetGameObject().AddComponent<Core.MoveTo3D>());
		}

		// Function <c>GetScaleChange</c> returns custom variable for scale change (with hash support).
		public Core.ScaleChange GetScaleChange() {
			return hashScaleChange ?? (hashScaleChange = GetGameObject().GetComponent<Core.ScaleChange>() ?? GetGameObject().AddComponent<Core.ScaleChange>());
		}

		// Function <c>GetImage</c> returns variable with UnityEngine.Image type (with hash support).
		public Image GetImage() {
			return hashImage ?? (hashImage = GetGameObject().GetComponent<Image>());
		}

		// Function <c>GetRectTransform</c> returns variable with UnityEngine.RectTransform type (with hash support).
		public RectTransform GetRectTransform() {
			// The rect transform comes from the child named "MainModel", not from this object, so
			// the prefab must contain that child.
			return hashRectTransform ?? (hashRectTransform = Core.BRITETIX_Helper.FindChildByName(GetTransform(), "MainModel").GetComponent<RectTransform>());
		}

		// Function <c>GetButton</c> returns variable with UnityEngine.UI.Button type (with hash support).
		public Button GetButton() {
			return hashButton ?? (hashButton = GetComponent<Button>());
		}
	}
}
