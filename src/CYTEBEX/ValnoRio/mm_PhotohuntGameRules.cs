using System.Collections.Generic;
using Games.Photohunt;
using Project.Examples;
using UnityEngine;
using Project;
using Random = UnityEngine.Random;

namespace CYTEBEX.ValnoRio
{
	//правила фотоохоты
	public class mm_PhotohuntGameRules : mm_basicGameRules
	{
		/// <summary>
		/// Сколько слотов нужно использовать
		/// </summary>
		[Header("Прочее")]
		public int activeSlots = 0;

		/// <summary>
		/// Какой зверь был спрятан последним
		/// </summary>
		public mm_photoAnimal.eAnimal lastHiddenAnimal = mm_photoAnimal.eAnimal.penguin;

		/// <summary>
		/// Звуки
		/// </summary>
		[Header("Звуки")]
		public AudioClip BadPhoto = null;

		// ВНИМАНИЕ!
		// Для работы новой игры должно быть 5 животных и 5 кустов.
		// Больше животных и кустов можно добавить но на них не нужно ссылаться в переменных.
		// Должно быть 5 слотов, все звери добавленные в список будут использоваться по очереди.
		// Должно быть: penguin, hare, wolf, bear, clockBear (общее количество = activeSlots)

		[Header("Ссылки")]
		[SerializeField]						private mm_photoFlash flash = null;
		[Header("Звери")]
		[SerializeField]						private mm_photoAnimal[] animals = null;
		[SerializeField]						private mm_hidingSpot[] animalsSpots = null;
		[SerializeField]						private mm_photoHuntSquirrel squirrel = null;
		[SerializeField]						private mm_squirrelSpot[] squirrelSpots = null;

		public List<int> slots = new List<int>();

		private int _clockSpawns = 0;
		private int _clockSpawnsBorder = 25;
		private int _candySpawns = 0;
		private bool _tapDelay = false;
		private float _t = 0; //костылик
		// Index where to start next spawn.
		int _animalSpawnIndex = 0;

		public PhotohuntGameParameters gameSettings;

		public void SetTapDelay(bool b)
		{
			_tapDelay = b;
		}

		public bool GetTapDelay()
		{
			return _tapDelay;
		}
		public void SetTimeDelay(float time)
		{
			_t = time;
		}
		public void DoFlash()
		{
			flash.Flash();
		}

		void Update()
		{
			// Clears the tap lock 0.4 s after the last accepted tap, so taps inside that window
			// are ignored.
			if (_t + 0.4f <= Time.time && GetTapDelay())
				SetTapDelay(false);
		}

		/// <summary>
		/// Returns a random unused hiding-spot index from 0 to 4 and reserves it in slots, or -1
		/// when activeSlots animals are already active.
		/// </summary>
		int getFreeSlot()
		{
			int returnslot = -1;

			// Check if we have an open slot at all
			//
			if (mm_photoAnimal.ActiveCount >= activeSlots)
				return returnslot;

			// Starts at a random index and wraps; for example, a start of 3 tries 3, 4, 0, 1, 2.
			// Only five spots are scanned, whatever animalsSpots holds.
			returnslot = Random.Range(0, 5);
			for (int i = 0; i < 5; i ++)
			{
				int index = returnslot + i;
				index %= 5;

				if (!slots.Contains(index))
				{
					returnslot = index;
					break;
				}
			}

			// If all five indices are taken, the random start is added again as a duplicate.
			// reallyHide removes one entry per hide.
			slots.Add(returnslot);

			return returnslot;
		}

		public override void Awake()
		{
			base.Awake();
			mm_photoAnimal.NeedPlaySuccessPhrase = true;
		}

		public override void Start()
		{
			// Lets the scene run on its own with a TestContext when no gameplay context was set
			// up.
			if (Project.Gameplay.Context == null)
				Project.Gameplay.Init(new TestContext());

			base.Start();
		}

		public override void gameplay()
		{
			actionTimer -= Time.deltaTime;

			// spawn animals
			if (mm_photoAnimal.ActiveCount < activeSlots)
				spawnAnimal();

			// spawn clock squirrel
			if (_clockSpawns >= _clockSpawnsBorder)
			{
				_clockSpawns = 0;
				// Each clock squirrel arrives after between 30 and 50 animal spawns; Random.Range
				// with ints excludes 51.
				_clockSpawnsBorder = UnityEngine.Random.Range(30, 51);

				SpawnSquirrel(true);
			}

			// spawn candy squirrel
			if (_candySpawns >= 60)
			{
				_candySpawns = 0;
				SpawnSquirrel(false);
			}
		}

		private void SpawnSquirrel(bool clck)
		{
			var sq = (mm_photoHuntSquirrel) Instantiate(squirrel);
			sq.clock = clck;
			sq.ShowAnimal(squirrelSpots[Random.Range(0, squirrelSpots.Length)]);

			h_photoHuntMasha.ShowPicture(mm_photoAnimal.eAnimal.squirrel);
		}

		public override void initialize()
		{
			base.initialize();

			gameSettings = (PhotohuntGameParameters) Gameplay.Context.Game.GetSpecificParams();

			activeSlots = gameSettings.slotsCount;

			_clockSpawnsBorder =  UnityEngine.Random.Range(30, 51);

			// Counters start at -3 so the first three spawns do not count toward squirrels.
			_clockSpawns = -3;
			_candySpawns = -3;

            gameTimer = 0;
            actionTimer = 0;

            lastHiddenAnimal = mm_photoAnimal.eAnimal.penguin;

            // Clears reservations left over from a previous round so getFreeSlot starts empty.
            slots.Clear();
        }

        // Spawns next animal.
        //
        public void spawnAnimal()
        {
			if (animals.Length == 0)
				return;

			int slot = getFreeSlot();
			if (slot == -1)
				return;

			// Squirrel counters advance only when a spot was actually reserved.
			_clockSpawns++;
			_candySpawns++;

			var animalSpot = animalsSpots[slot];

			// Find animal that should be spawned:
			//
			var lastSpawned = _animalSpawnIndex;

			// First, we find some animal which is not active yet.
			//
			while (mm_photoAnimal.AnimalIsActive(animals[_animalSpawnIndex].animalType))
			{
				_animalSpawnIndex++;
				if (_animalSpawnIndex >= animals.Length)
					_animalSpawnIndex = 0;

				// We iterated whole array and did not find animal !
				//
				if (lastSpawned == _animalSpawnIndex)
					break;
			}

			var prefab = animals[_animalSpawnIndex];
			var animal = (mm_photoAnimal) Instantiate(prefab);
			animal.slot = slot;
			animal.ShowAnimal(animalSpot);
		}
	}
}
