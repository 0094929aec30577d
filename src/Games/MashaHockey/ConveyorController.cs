using Project;
using UnityEngine;

namespace Games.MashaHockey
{
	/// <summary>
	/// WAIT holds the conveyor; PRODUCES brings out the next object when none is out.
	/// </summary>
	public enum ConveyorState
	{
		WAIT,
		PRODUCES
	}

	/// <summary>
	/// Brings out one object at a time, cloned from its scene template into the conveyor panel at
	/// puckPossition. It rides to the conveyor target, is activated there and handed over for
	/// shooting. Every instGoldPuckWhen-th object of a round is a gold puck, the others a puck or a
	/// snowball by chance. With every instStarBonusWhen-th and instClockBonusWhen-th object a
	/// bonus appears where its template stands, taken by a tap until the next object comes.
	/// LostThePuck is raised once the object brought out is gone.
	/// </summary>
	public class ConveyorController : MonoBehaviour, IGameplayElement
	{
		public delegate void ConveyorEvents();
		public event ConveyorEvents LostThePuck;

		private ConveyorState conveyorState;
		private PuckController puck;
		private bool produced;
		private bool handedOver;
		private Vector3 targetPosition;
		private int count;
		private Transform bonus;
		private bool starBonus;

		private void Awake()
		{
			ObjectRiferences.conveyorController = this;
		}
		private void OnEnable()
		{ Gameplay.AddElement(this); }
		private void OnDisable()
		{ Gameplay.RemoveElement(this); }

		public void SetConveyorState(ConveyorState state)
		{
			conveyorState = state;
			if (conveyorState.Equals(ConveyorState.PRODUCES) && puck == null)
				Produce();
		}

		/// <summary>
		/// The object handed over for shooting: from its arrival at the target until it is shot.
		/// </summary>
		public PuckController GetPuckClone()
		{
			return puck != null && puck.GetIfActivate() && !handedOver ? puck : null;
		}
		public void ResetPuckClone()
		{
			handedOver = true;
		}

		private void Produce()
		{
			Settings settings = ObjectRiferences.settings;
			GameSettings gameSettings = settings.GetGameSettings();
			ObjectsGame objects = settings.GetObjectGame();
			ConveyorSettings conveyorSettings = settings.GetConveyorSettings();
			count++;

			Transform template;
			if (gameSettings.instGoldPuckWhen > 0 && count % gameSettings.instGoldPuckWhen == 0)
				template = objects.goldPuck;
			else
				template = Random.Range(0, 2) == 0 ? objects.puck : objects.snowBall;

			Transform clone = Instantiate(template, conveyorSettings.parent);
			clone.localPosition = conveyorSettings.puckPossition;
			clone.gameObject.SetActive(true);
			puck = clone.GetComponent<PuckController>();
			targetPosition = conveyorSettings.parent.InverseTransformPoint(conveyorSettings.target.position);
			targetPosition.z = conveyorSettings.puckPossition.z;
			puck.MoveTo(targetPosition, settings.GetPuckSettings().speed);
			produced = true;
			handedOver = false;

			// A bonus left untaken goes with the next object.
			if (bonus != null)
				Destroy(bonus.gameObject);
			if (gameSettings.instStarBonusWhen > 0 && count % gameSettings.instStarBonusWhen == 0)
				ShowBonus(objects.starBonus, true);
			else if (gameSettings.instClockBonusWhen > 0 && count % gameSettings.instClockBonusWhen == 0)
				ShowBonus(objects.clockBonus, false);
		}

		private void ShowBonus(Transform template, bool star)
		{
			bonus = Instantiate(template, template.parent);
			bonus.gameObject.SetActive(true);
			starBonus = star;
		}

		private void TakeBonus()
		{
			if (starBonus)
				ObjectRiferences.gamaeManager.StarBonus();
			else
				ObjectRiferences.gamaeManager.ClockBonus();
			Destroy(bonus.gameObject);
			bonus = null;
		}

		public void GameStart(IGameplayContext context)
		{
			// Every round counts its objects from the first again.
			count = 0;
			conveyorState = ConveyorState.WAIT;
			if (bonus != null)
				Destroy(bonus.gameObject);
		}
		public void GameUpdate(IGameplayContext context)
		{
			// A destroyed object compares equal to null: its loss is reported once.
			if (produced && puck == null)
			{
				produced = false;
				if (LostThePuck != null)
					LostThePuck();
				return;
			}
			if (puck != null && !puck.GetIfActivate())
			{
				// Marked while it rides, as its Start clears the mark: a restart removes it.
				puck.SetPuckIsCreat();
				if (puck.transform.localPosition == targetPosition)
					puck.SetIfActivate(true);
			}

			if (bonus != null && Input.GetMouseButtonDown(0))
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				Collider bonusCollider = bonus.GetComponent<Collider>();
				if (bonusCollider != null && bonusCollider.Raycast(ray, out hit, 100f))
					TakeBonus();
			}
		}
		public void GameFinish(IGameplayContext context) { }
	}
}
