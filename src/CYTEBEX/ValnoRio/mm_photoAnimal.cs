/*
 * A photo-hunt animal. In Start it joins a static list of active animals and takes its show time
 * from the rules. It then slides out of its hiding spot, counts down, slides back, frees its slot
 * and destroys itself. A tap aims the viewfinder at it, and after 0.3 seconds Photo flashes and
 * rates the shot against the animal type held by h_photoHuntMasha.inst. developPhoto plays the
 * result sound and pays the score and time rewards once. The rules use the static list to count
 * animals on screen and to skip types already shown.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Project;
using Random = UnityEngine.Random;

namespace CYTEBEX.ValnoRio
{
	//----------------------------------------------------------------------------------
	//Животное
	public class mm_photoAnimal : mm_basicTapObject
	{
		/// <summary>
		/// Filled in Start and emptied in OnDestroy, so an animal counts as active only between
		/// those two calls.
		/// </summary>
		public static List<mm_photoAnimal> activeAnimals = new List<mm_photoAnimal>();
		public static int ActiveCount { get { return activeAnimals.Count; } }

		/// <summary>
		/// True when any active animal has this type; the rules' spawner steps past such types.
		/// </summary>
		public static bool AnimalIsActive(eAnimal animalType)
		{
			return activeAnimals.Find(active => active.animalType == animalType) != null;
		}

		/// <summary>
		/// Index of the hiding spot this animal holds; reallyHide removes it from the rules' slot
		/// list.
		/// </summary>
		public int slot { get; set; }

		public eAnimal animalType = eAnimal.bear;
		[SerializeField] private int scoreReward = 10;
		[SerializeField, Header("Награды")] private float timeReward = 0;

		public bool IsActive()
		{
			return AnimalIsActive(animalType);
		}

		[Header("Звуки")] [SerializeField] private AudioClip photoSound = null;

		private mm_PhotohuntGameRules _rules;

		[Header("Спрайты")] [SerializeField] private Sprite animal = null, animalBlur = null;
		[SerializeField] private Sprite tablePhoto = null, tablePhotoBlur = null;

		[Header("Другое")]
		public float activeTimer = 0;
		/// <summary>
		/// Limits the 2-second bonus to one per animal.
		/// </summary>
		private bool _addTime = false;
		private mm_hidingSpot _spot;

		private SpriteRenderer _renderer;
		/// <summary>
		/// Set by HideAnimal so that Update starts the hide tween only once while it runs.
		/// </summary>
		private bool _hidden;

		private const float SHOW_TIME = 0.1f;

		public static bool NeedPlaySuccessPhrase = false;

		protected override void Awake()
		{
			base.Awake();
			_renderer = GetComponentInChildren<SpriteRenderer>();
			// Without a blurred sprite, the sharp sprite is also used while the animal moves.
			if (animalBlur == null)
				animalBlur = animal;
		}

		// Use this for initialization
		private void Start ()
		{
			_rules = (mm_PhotohuntGameRules) mm_basicGameRules.inst;
			if (_rules == null)
			{
                Debug.LogError("game rules not found!");
				return;
			}

			activeTimer = _rules.gameSettings.showTime;

			// Registration happens only after the rules are found; without rules the animal never
			// counts as active.
			activeAnimals.Add(this);
		}

		private void OnDestroy()
		{
			activeAnimals.Remove(this);
		}

		private IEnumerator PhotoEnumerator()
		{
			yield return new WaitForSeconds(0.3f);
			Photo();
		}

		public override void tapAction()
		{
			// Ignores taps that come within 0.4 seconds of the last accepted one; the rules'
			// Update clears the flag once that time has passed.
			if (_rules.GetTapDelay()) return; //костылик
			_rules.SetTapDelay(true);
			_rules.SetTimeDelay(Time.time);

			base.tapAction();
			IdleCounter.Instance.OnTap();

			// A tap on the animal already in the viewfinder does nothing more.
			if (mm_viewFinder.inst.animal != this)
			{
				mm_viewFinder.inst.animal = this;

				// Only the first tap on the wanted type adds two seconds; both branches schedule
				// Photo 0.3 seconds later.
				if (!_addTime && h_photoHuntMasha.inst.animalType == animalType)
				{
					_addTime = true;
					activeTimer += 2f;
					StopCoroutine(PhotoEnumerator());
					StartCoroutine(PhotoEnumerator());
				}
				else
				{
					StopCoroutine(PhotoEnumerator());
					StartCoroutine(PhotoEnumerator());
				}
			}
		}

		public void PhotoAnimal()
		{
			developPhoto();
			activeTimer = 0;;
		}

		/// <summary>
		/// Rates whatever animal the viewfinder holds when the delay ends, which may not be this
		/// one if another animal was tapped in the meantime.
		/// </summary>
		void Photo()
		{
			if (mm_viewFinder.inst && !Gameplay.Paused)
			{
				_rules.DoFlash();

				var viewedAnimal = mm_viewFinder.inst.animal;
				if (viewedAnimal)
				{
					if (h_photoHuntMasha.inst.animalType == animalType)
					{
						MashaNewAnimator.Instance.PlayFunnyAnim();
						// Zeroing the timer hides the photographed wanted animal on its next
						// unpaused frame.
						viewedAnimal.activeTimer = 0;

						// The success sound plays on roughly half of good shots.
						if (Random.value > 0.5f)
						{
							SoundManager.Instance.PlaySound("successPic");
						}
					}
					else
					{
						MashaNewAnimator.Instance.PlaySadAnim();
						SoundManager.Instance.PlaySound("failedPic");
					}

					viewedAnimal.developPhoto();
				}

				// The viewfinder is released even when it held nothing, so the next tap picks a
				// new target.
				mm_viewFinder.inst.animal = null;
			}
		}

		public void ShowAnimal(mm_hidingSpot spot)
		{
			_spot = spot;

			// When the target lies left of the spot, the sprite is mirrored horizontally.
			if (_spot.MoveOffset.x < 0)
			{
				var scale = transform.localScale;
				transform.localScale = new Vector3(-1 * scale.x, scale.y, scale.z);
			}

			// Starts at the spot and shows the blurred sprite during the 0.1-second slide; the
			// sharp sprite returns when the tween completes.
			transform.parent = spot.transform;
			transform.position = spot.transform.position;

			_renderer.sprite = animalBlur;

			LeanTween.move(gameObject, _spot.Target.position, SHOW_TIME).setOnComplete(
				() =>
				{
					_renderer.sprite = animal;
				}
				);
		}

		public void HideAnimal()
		{
			SoundManager.Instance.PlaySound("animalHide");

			_hidden = true;

			_renderer.sprite = animalBlur;

			// Slides back to the spot; the object is destroyed only once the tween completes.
			LeanTween.move(gameObject, _spot.transform.position, SHOW_TIME).setOnComplete(
				() =>
				{
					_renderer.sprite = animal;
					reallyHide();
				}
				);
		}

		private void reallyHide()
		{
			// Freeing the slot lets the rules reuse this spot for the next spawn.
			_rules.slots.Remove(slot);

			_rules.lastHiddenAnimal = animalType;

			Destroy(gameObject);

			if (animalType == h_photoHuntMasha.inst.animalType)
				h_photoHuntMasha.HidePicture();
		}

		/// <summary>
		/// The viewfinder frame turns good or bad depending on whether the type matches. A mismatch
		/// plays BadPhoto and pays nothing.
		/// </summary>
		public void developPhoto()
		{
			mm_viewFinder.inst.TakePicture(animalType == h_photoHuntMasha.inst.animalType);

			var rules = (mm_PhotohuntGameRules) mm_basicGameRules.inst;

			if (animalType != h_photoHuntMasha.inst.animalType)
			{
				rules.PlaySound(rules.BadPhoto);
				return;
			}

			rules.PlaySound(photoSound);

			if (scoreReward != 0)
				rules.applyScoreChange(scoreReward, transform.position + new Vector3(0, 200, -201));

			if (timeReward != 0)
				rules.applyTimeChange(timeReward, transform.position + new Vector3(0, 200, -201));

			// Rewards are zeroed after they are paid: with scoreReward 10, the first good shot
			// adds 10 and any later shot adds 0.
			scoreReward = 0;
			timeReward = 0;
		}

		void Update()
		{
			if(!Gameplay.Paused)
			{
				activeTimer -= Gameplay.Context.Time.DeltaTime;

				// Hides only once, because _hidden stays true until the object is destroyed.
				if (activeTimer <= 0 && !_hidden)
					HideAnimal();
			}
		}

		public enum eAnimal
		{
			bear,
			clockBear,
			hare,
			wolf,
			penguin,
			goat,
			tiger,
			pig,
			squirrel,
			none
		}
	}
}
