using UnityEngine;
using Project;

namespace CYTEBEX.ValnoRio
{
	/// <summary>
	/// The clock or candy squirrel of the photo hunt: shown in a squirrel spot for the animals'
	/// show time; a tap takes it, giving time for a clock squirrel and score for a candy one.
	/// </summary>
	public class mm_photoHuntSquirrel : mm_basicTapObject
	{
		public bool clock;
		[SerializeField] private int scoreReward = 50;
		[SerializeField] private float timeReward = 5;

		public float activeTimer = 0;
		private SpriteRenderer _renderer;
		private bool _taken;

		protected override void Awake()
		{
			base.Awake();
			_renderer = GetComponentInChildren<SpriteRenderer>();
		}

		void Start()
		{
			activeTimer = ((mm_PhotohuntGameRules) mm_basicGameRules.inst).gameSettings.showTime;
		}

		public void ShowAnimal(mm_squirrelSpot spot)
		{
			transform.parent = spot.transform;
			transform.position = spot.transform.position;
			if (spot.squirrelSprite != null)
				_renderer.sprite = spot.squirrelSprite;
		}

		public override void tapAction()
		{
			if (_taken || Gameplay.Paused)
				return;
			_taken = true;

			base.tapAction();
			IdleCounter.Instance.OnTap();
			MashaNewAnimator.Instance.PlayFunnyAnim();

			if (clock)
			{
				SoundManager.Instance.PlaySound("clockCandy_taken");
				mm_basicGameRules.inst.applyTimeChange(timeReward, transform.position);
			}
			else
			{
				mm_basicGameRules.inst.applyScoreChange(scoreReward, transform.position);
			}
			Hide();
		}

		void Update()
		{
			if (!Gameplay.Paused && !_taken)
			{
				activeTimer -= Gameplay.Context.Time.DeltaTime;
				if (activeTimer <= 0)
					Hide();
			}
		}

		void Hide()
		{
			_taken = true;
			Destroy(gameObject);
			if (h_photoHuntMasha.inst.animalType == mm_photoAnimal.eAnimal.squirrel)
				h_photoHuntMasha.HidePicture();
		}
	}
}
