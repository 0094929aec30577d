/*
 * One river item. Init picks its kind, sprite and reward and whether it disappears on contact.
 * OnTriggerEnter2D applies its effect once when the bear touches it, and Update scrolls it left at
 * the rules' current speed until it is collected or leaves the screen. It reaches the active river
 * rules through mm_basicGameRules.inst, fetched in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using Project;
using CYTEBEX.ValnoRio;

namespace CYTEBEX.ValnoRio {
	public class mm_riverObject : MonoBehaviour
	{
		/**
		 * Тип объекта, который находится в данный момент на экране реки
		 */
		public enum TRiverObjectType { laundry, time, honey, obstacle, speedBonus };

		/// <summary>
		/// The rules cast integers to this enum, so the declared order must stay as it is.
		/// </summary>
		public TRiverObjectType objectType;
		public bool destroyOnTouch = true;
		public int reward;
		public bool touched;

		public Sprite[] time;
		public Sprite[] honey;
		public Sprite[] obstacle;

		public Sprite[] speedBonus;
		/// <summary>
		/// Set only for laundry: 1 hare, 2 squirrel, 3 hedgehog. The rules read it to play the
		/// first-appearance sounds.
		/// </summary>
		public int CurrentLaundryIndex;


		public Laundry[] animals;
		List<Laundry> _difAnimals;

		private mm_riverGameRules _rules;

		void Start() {
			_rules = (mm_riverGameRules)mm_basicGameRules.inst;
		}

		/**
		 * Инициализация типа объекта 
		 */
		public void Init (TRiverObjectType fType) {
			objectType = fType;

			var renderer = base.GetComponentInChildren<SpriteRenderer>();

			_difAnimals = new List<Laundry>();

			// Difficulty filters the animal pool: Easy keeps hares, Normal keeps hares and
			// squirrels, and Hard keeps every animal.
			foreach (var animal in animals) {
				switch (Project.App.CurrentDifficulty) {
				case Project.DifficultyMode.Easy:
					if (animal.type == LaundryType.Hare) {
						_difAnimals.Add(animal);
                    }
					break;
				case Project.DifficultyMode.Normal:
					if (animal.type == LaundryType.Hare || animal.type == LaundryType.Squirrel) {
						_difAnimals.Add(animal);
                    }
					break;
				case Project.DifficultyMode.Hard:
					_difAnimals.Add(animal);
                    break;
				}
			}

			switch (fType) {
			case TRiverObjectType.laundry:
				// For laundry, the pool must hold at least one animal allowed by the current
				// difficulty; the integer Random.Range excludes Count, so every entry can be
				// chosen.
				var animal = _difAnimals[Random.Range(0, _difAnimals.Count)];
				switch(animal.type) {
				case LaundryType.Hare:
					CurrentLaundryIndex = 1;
                    break;
				case LaundryType.Squirrel:
					CurrentLaundryIndex = 2;
                    break;
				case LaundryType.Hedgehog:
					CurrentLaundryIndex = 3;
                    break;
				}
				renderer.sprite = animal.GetStrite();
				reward = 5;
				destroyOnTouch = true;
				break;
			case TRiverObjectType.honey:
				renderer.sprite = honey[Random.Range(0, honey.Length)];
				reward = 50;
				destroyOnTouch = true;
				// Honey and clock items get a glow effect behind the sprite, at order -11 on the
				// ActiveObjects layer.
				var effect =  HelperEffects.GetEffect(HelperEffects.EffectType.GOLDEN_GLOW, transform, new Vector3(0f, 0f, 0f), 150);
				effect.SetOrderInLayer(-11);
				effect.SetSortingLayer("ActiveObjects");
				break;
			case TRiverObjectType.time:
				renderer.sprite = time[Random.Range(0, time.Length)];
				reward = 5;
				destroyOnTouch = true;
				var Clock =  HelperEffects.GetEffect(HelperEffects.EffectType.CLOCK_GLOW, transform, new Vector3(0f, 0f, 0f), 140);
				Clock.SetOrderInLayer(-11);
				Clock.SetSortingLayer("ActiveObjects");
				break;
			case TRiverObjectType.obstacle:
				renderer.sprite = obstacle[Random.Range(0, obstacle.Length)];
				// Obstacles stay on screen after a hit and give no reward.
				destroyOnTouch = false;
				break;
			case TRiverObjectType.speedBonus:
				renderer.sprite = speedBonus[Random.Range(0, speedBonus.Length)];
				destroyOnTouch = true;
				break;
			}
		}

		/**
		 * Обрабатывает столкновение с медведем и применяет эффект объекта
		 */
		void OnTriggerEnter2D(Collider2D col) {

			var bear = col.GetComponent<mm_Bear>();
			if (bear) {
				// touched makes the effect happen only on the first contact with the bear; later
				// contacts change nothing.
				if(!touched)
					switch (objectType) {
					case TRiverObjectType.laundry:
						_rules.applyScoreChange(reward, this.transform.position);
						AnimalCounter.Instance.OneMoreAnimal();
						SoundManager.Instance.PlaySound("savedLoundry");
						break;
					case TRiverObjectType.time:
						SoundManager.Instance.PlaySound("clockCandy_taken");
						_rules.applyTimeChange(reward, this.transform.position);
						MashaNewAnimator.Instance.PlayFunnyAnim();
						HelperEffects.GetEffect(HelperEffects.EffectType.TAP_CLOCK,transform.parent, new Vector3(transform.position.x-70, transform.position.y, transform.position.z), 130).Destroy(1.5f);
						break;
					case TRiverObjectType.honey:
						SoundManager.Instance.PlaySound("tookHoney");
						_rules.applyScoreChange(reward, this.transform.position);
						MashaNewAnimator.Instance.PlayFunnyAnim();
						HelperEffects.GetEffect(HelperEffects.EffectType.TAP_GOLDEN,transform.parent, new Vector3(transform.position.x-70, transform.position.y, transform.position.z), 130).Destroy(1.5f);
						break;
					case TRiverObjectType.obstacle:
						SoundManager.Instance.PlaySound("slowed");
						MashaNewAnimator.Instance.PlaySadAnim();
						// The slowdown is temporary, because the rules ease the speed back to
						// normal each frame.
						_rules.Decelerate();
						break;
					case TRiverObjectType.speedBonus:
						SoundManager.Instance.PlaySound("speed");
						MashaNewAnimator.Instance.PlayFunnyAnim();
						_rules.Accelerate();
						break;
					}
				touched = true;
			}
		}

		void Update() {
			if (Project.Gameplay.IsPlaying) {
				// The river speed is scaled by 1024 to turn river units per second into scene
				// units per second.
				transform.position += new Vector3(-_rules.CurrentSpeed * 1024 * Time.deltaTime, 0, 0);

				// An item that passes 1.2 screen widths to the left plays its miss sound, and the
				// check below destroys it in the same frame.
				if (transform.position.x < -Screen.width * 1.2f) {
					switch (objectType) {
					case TRiverObjectType.honey:
						SoundManager.Instance.PlaySound("missHoney");
						break;
					case TRiverObjectType.laundry:
						SoundManager.Instance.PlaySound("missLaundry");
						break;
					case TRiverObjectType.time:
						SoundManager.Instance.PlaySound("clock_disappear");
						break;
					}
				}
				
				// Collected items with destroyOnTouch vanish at once, while obstacles remain until
				// they scroll off.
				if ((touched && destroyOnTouch) || transform.position.x < -Screen.width * 1.2f) {
					Destroy(this.gameObject);
				}
			}
		}

	}
}
