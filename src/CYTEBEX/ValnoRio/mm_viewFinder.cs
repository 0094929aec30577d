/*
 * Camera viewfinder singleton. It drifts between random screen points, or moves quickly toward the
 * animal it is set on, and it swells and shows a good or bad frame when a picture is taken.
 * Animals and the shutter button set and clear the animal field. Update chooses the target, eases
 * the scale back to its initial value, restores the normal frame after timeToReturnNorm, and lerps
 * the position 16 times faster with an animal than without (moveSpeed×4 against moveSpeed×0.25).
 */
using Project;
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
	//----------------------------------------------------------------------------------
	/// <summary>
	/// Визирка фотоаппарата
	/// </summary>
	public class mm_viewFinder : MonoBehaviour
	{
		public static mm_viewFinder inst;                          //ссылка на синглтон

		/// <summary>
		/// Set by a tap on an animal and cleared after the photo; while it is set, the viewfinder
		/// tracks that animal's position.
		/// </summary>
		public mm_photoAnimal animal;                           //тот на кого смотрим

		private Vector3 _initialScale;                              //исходный скейл

		//----------------------------------------------------------------------------------
		[Header("Спрайты")] [SerializeField] private Sprite frame_norm;
		[SerializeField] private Sprite frame_good;
		[SerializeField] private Sprite frame_bad;

		/// <summary>
		/// Never assigned an instance ID in this class, so while an animal is set, Update always
		/// takes the tracking branch.
		/// </summary>
		private int _animalID;
		private float _randomMovingTimer = 0;

		[SerializeField, Header("Скорость")] private float scaler = 1.1f;      //на сколько скейлим
		[SerializeField]  private float scaleSpeed = 50;   //насколько быстро возвращаемся к нормальному скейлу
		[SerializeField]  private float moveSpeed = 50;        //насколько быстро возвращаемся к месту курсора
		[SerializeField, Header("Таймеры")]private float timeToReturnNorm = 1;       //Время возврата к нормалке
		private Vector3 _targetPos = Vector3.zero; //позиция цели мышки
		/// <summary>
		/// Counts down in Unity's Time.deltaTime, unlike the other timers here, which use gameplay
		/// time.
		/// </summary>
		private float _normTimer = 0;

		private SpriteRenderer _renderer;
		private bool _randomMoving = true;

		//----------------------------------------------------------------------------------
		void Awake()
		{
			inst = this;
			_renderer = GetComponentInChildren<SpriteRenderer>();
		}

		void Start()
		{
			// Captured in Start; this is the scale that Update eases back to.
			_initialScale = transform.localScale;
		}

		public void TakePicture(bool good)
		{
			if (good)
				_renderer.sprite = frame_good;
			else
				_renderer.sprite = frame_bad;

			scaleViewfinder();
			_normTimer = timeToReturnNorm;
		}

		//----------------------------------------------------------------------------------
		//Скейл 
		public void scaleViewfinder()
		{
			// Jumps to the initial scale times scaler, 1.1 by default. Update then lerps back by
			// DeltaTime×scaleSpeed, so at 0.016 s and a speed of 50 it covers 0.8 of the way in
			// one frame.
			transform.localScale = _initialScale * scaler;
		}

		//----------------------------------------------------------------------------------
		// Update is called once per frame

		void Update()
		{
			if (!Gameplay.Paused)
			{
				if (animal == null && !_randomMoving)
					_randomMoving = true;

				if (animal != null)
				{
					if (_animalID != animal.GetInstanceID() || _animalID == 0)
					{
						_randomMoving = false;
						_targetPos = animal.transform.position;
					}
					else
					{
						_randomMoving = true;
					}
				}
				else
				{
					_animalID = 0;
					_randomMoving = true;
				}

				if (_normTimer > 0)
				{
					_normTimer -= Time.deltaTime;
					if (_normTimer <= 0)
						_renderer.sprite = frame_norm;
				}

				if (_randomMoving)
				{
					_randomMovingTimer -= Gameplay.Context.Time.DeltaTime;
					if (_randomMovingTimer <= 0)
					{
						// Random target within half the screen width and height of the origin, at
						// z 50. With a width of 1920, x is an integer from -960 to 959. A new
						// target is chosen every 0.5 seconds of gameplay time.
						_targetPos = new Vector3(Random.Range(-Screen.width / 2, Screen.width / 2), Random.Range(-Screen.height / 2, Screen.height / 2), 50);
						_randomMovingTimer = 0.5f;
					}
				}

				//Двигаем скейл

				transform.localScale = Vector3.Lerp(transform.localScale, _initialScale, Gameplay.Context.Time.DeltaTime * scaleSpeed);


				//Движение к чеку
				if (animal)
					transform.position = Vector3.Lerp(transform.position, new Vector3(_targetPos.x, _targetPos.y, transform.position.z), Gameplay.Context.Time.DeltaTime * moveSpeed * 4);
				else
					transform.position = Vector3.Lerp(transform.position, new Vector3(_targetPos.x, _targetPos.y, transform.position.z), Gameplay.Context.Time.DeltaTime * moveSpeed * 0.25f);
			}
		}
	}
}
