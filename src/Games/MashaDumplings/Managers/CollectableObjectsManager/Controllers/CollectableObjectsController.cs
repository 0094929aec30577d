/*
 * A collectable item that hides behind a mask and can be taken only while that mask is moved
 * aside. A tap at that moment, when PanelCollectableObjectsCells has a cell for this item's sid,
 * returns the mask, reparents the item, flies it to that cell and awards 50 points. A tap when no
 * cell exists plays a shake, activates the fine panel and makes the character sad. When the flight
 * stops, a 1-second destroyTimer starts, and FixedUpdate destroys the item once it is ready.
 * SetMask and SetSid must be called before any tap, because the click handler uses maskContainer
 * without a null check.
 */
using Games.MashaDumplings.Core;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.GameEngine.Managers.DumplingsManager;
using Games.MashaDumplings.GameEngine.Managers.GameManager;
using Games.MashaDumplings.GameEngine.Managers.MashaAnimationManager;
using Games.MashaDumplings.UI;
using MaskContainer = Games.MashaDumplings.UI.PanelMasks.MaskContainer;
using UnityEngine;
using UnityEngine.UI;
using BRITETIX_Timer = Games.MashaBerries.Core.BRITETIX_Timer;

namespace Games.MashaDumplings.Managers.CollectableObjectsManager.Controllers
{
	public class CollectableObjectsController : MonoBehaviour
	{
		/// <summary>
		/// Passes the controller itself to OnDestroyEvent listeners.
		/// </summary>
		public delegate void CollectableObjectsControllerEvents
			(CollectableObjectsController script);

		private PanelCollectableObjectsCells panelCollectableObjectsCells;
		private PanelDumplingsFull panelDumplingsFull;
		private PanelFine panelFine;

		private Transform hashTransform;

		private GameObject hashGameObject;

		private MoveTo3D hashMoveTo3D;

		private RectTransform hashRectTransform;

		private ScaleChange hashScaleChange;

		private Animator hashAnimator;

		private GameEngine.Managers.GameManager.GameManager gameManager;

		private GameEngine.Managers.MashaAnimationManager.MashaAnimationManager mashaAnimationManager;

		private GameEngine.Managers.DumplingsManager.DumplingsManager dumplingsManager;

		private TaskType taskType;

		/// <summary>
		/// Set to 3 in Awake and used as the speed of the flight to the cell.
		/// </summary>
		private float moveToPanSpeed;

		private MaskContainer maskContainer;

		/// <summary>
		/// Stays null until the item arrives at its cell, so FixedUpdate destroys nothing before
		/// then.
		/// </summary>
		private BRITETIX_Timer destroyTimer;

		/// <summary>
		/// Selects the target cell through GetCell(sid). A null cell sends a tap down the penalty
		/// branch.
		/// </summary>
		private int sid;

		/// <summary>
		/// Armed for 0.2 in Awake, so no glow hint is allowed right after the item appears.
		/// </summary>
		private BRITETIX_Timer canShowGlowTimer;

		public event CollectableObjectsControllerEvents OnDestroyEvent;

		private void Awake()
		{
			moveToPanSpeed = 3f;

			panelCollectableObjectsCells = GameEngine.GameEngine.GetInstance().GetPanel<PanelCollectableObjectsCells>();
			panelDumplingsFull = GameEngine.GameEngine.GetInstance().GetPanel<PanelDumplingsFull>();
			panelFine = GameEngine.GameEngine.GetInstance().GetPanel<PanelFine>();
			gameManager = GameEngine.GameEngine.GetInstance().GetManager<GameEngine.Managers.GameManager.GameManager>();
			mashaAnimationManager = GameEngine.GameEngine.GetInstance().GetManager<GameEngine.Managers.MashaAnimationManager.MashaAnimationManager>();
			dumplingsManager = GameEngine.GameEngine.GetInstance().GetManager<GameEngine.Managers.DumplingsManager.DumplingsManager>();

			GetComponent<Button>().onClick.AddListener(ListenerClickEvent);
			GetMoveTo3D().OnMovingInterruption += ListenerMovingInterruption;
			GetMoveTo3D().OnMovingStart += ListenerMovingStart;
			GetMoveTo3D().OnMovingStop += ListenerMovingStop;

			canShowGlowTimer = new BRITETIX_Timer().Wait(0.2f);
		}

		private void Start()
		{
		}

		private void FixedUpdate()
		{
			if (Project.Gameplay.Paused || Project.Gameplay.Finished || !gameManager.IfGameStarted()) { return; }

			if (destroyTimer != null && destroyTimer.IfReady())
			{
				Destroy();
			}
		}

		/// <summary>
		/// Returns false when there is no mask, when the mask reports being moved aside, during the
		/// flight to the cell, or within 0.2 of Awake.
		/// </summary>
		public bool IfCanShowGlowHelper()
		{
			if (maskContainer == null) { return false; }

			return !maskContainer.IfMovedAside() && taskType != TaskType.MoveToCell && canShowGlowTimer.IfReady();
		}

		/// <summary>
		/// Listeners are notified before the handlers are detached and the GameObject is destroyed.
		/// </summary>
		public void Destroy()
		{
			if (OnDestroyEvent != null)
			{
				OnDestroyEvent(this);
			}

			GetMoveTo3D().OnMovingInterruption -= ListenerMovingInterruption;
			GetMoveTo3D().OnMovingStart -= ListenerMovingStart;
			GetMoveTo3D().OnMovingStop -= ListenerMovingStop;

			Destroy(GetGameObject());
		}

		/// <summary>
		/// Snaps the item to the mask's default position. This needs SetMask to have been called.
		/// </summary>
		public void PutBehindMask()
		{
			GetTransform().localPosition = maskContainer.GetDefaultPosition();
		}

		private void MoveToCell()
		{
			GetMoveTo3D().MoveToStart(panelCollectableObjectsCells.GetCell(sid).localPosition, moveToPanSpeed, true);
			taskType = TaskType.MoveToCell;
		}

		private void ListenerMovingInterruption(MoveTo3D script)
		{
		}

		private void ListenerMovingStart(MoveTo3D script)
		{
		}

		private void ListenerMovingStop(MoveTo3D script)
		{
			// Only the end of the cell flight matters here. The item lingers for 1 before
			// FixedUpdate destroys it.
			if (taskType == TaskType.MoveToCell)
			{
				mashaAnimationManager.PlayRandomFunnyAnimation(0.3f);
				destroyTimer = new BRITETIX_Timer().Wait(1);
			}
		}

		private void ListenerClickEvent()
		{
			if (Project.Gameplay.Paused || Project.Gameplay.Finished || !gameManager.IfGameStarted()) { return; }

			// The mask's glow hint is cleared on every accepted tap, even if the mask still covers
			// the item.
			maskContainer.GetMask().HideGlowHelper();

			// A tap while the mask covers the item does nothing beyond clearing the glow.
			if (maskContainer.IfMovedAside())
			{
				if (panelCollectableObjectsCells.GetCell(sid) != null)
				{
					// The mask is sent back first, then the item moves under PanelDumplingsFull
					// and starts its flight.
					maskContainer.MoveBack();
					GetTransform().SetParent(panelDumplingsFull.GetTransform());
					MoveToCell();
					gameManager.AddPoints(50);
				}
				else
				{
					// A wrong tap plays the ShakeAction trigger, activates the fine panel and
					// plays a sad animation, and awards no points.
					GetAnimator().SetTrigger("ShakeAction");
					panelFine.Activate();
					mashaAnimationManager.PlayRandomSadAnimation(0.2f);
				}

				// Runs in both branches, but never for a tap while the item is still covered.
				dumplingsManager.DeactivateWrongTouchDetector();
			}
		}

		public CollectableObjectsController SetMask(MaskContainer value)
		{
			maskContainer = value;

			return this;
		}

		public MaskContainer GetMask()
		{
			return maskContainer;
		}

		public CollectableObjectsController SetSid(int value)
		{
			sid = value;

			return this;
		}

		public int GetSid()
		{
			return sid;
		}

		public Transform GetTransform()
		{
			return hashTransform ?? (hashTransform = transform);
		}

		public GameObject GetGameObject()
		{
			return hashGameObject ?? (hashGameObject = gameObject);
		}

		public MoveTo3D GetMoveTo3D()
		{
			return hashMoveTo3D ?? (hashMoveTo3D = GetGameObject().GetComponent<MoveTo3D>() ?? GetGameObject().AddComponent<MoveTo3D>());
		}

		public ScaleChange GetScaleChange()
		{
			return hashScaleChange ?? (hashScaleChange = GetGameObject().GetComponent<ScaleChange>() ?? GetGameObject().AddComponent<ScaleChange>());
		}

		public RectTransform GetRectTransform()
		{
			// Returns the RectTransform of the MainModel child, not the one on this object.
			return hashRectTransform ?? (hashRectTransform = BRITETIX_Helper.FindChildByName(GetTransform(), "MainModel").GetComponent<RectTransform>());
		}

		public Animator GetAnimator()
		{
			return hashAnimator ?? (hashAnimator = GetComponent<Animator>());
		}

		/// <summary>
		/// MoveToCell is the only task, and it marks the flight to the cell.
		/// </summary>
		private enum TaskType
		{
			None,
			MoveToCell
		}
	}
}
