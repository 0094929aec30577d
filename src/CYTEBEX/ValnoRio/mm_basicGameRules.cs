/*
 * Base game-rules component that joins the Gameplay system as an element and as a GameEvent
 * listener, registering in OnEnable and unregistering in OnDisable. Start keeps the tutorial
 * object visible until the first touch, then runs the game. Subclasses override initialize,
 * gameplay and finalize, which are called on the first GameStart, on every GameUpdate and at
 * GameFinish. At GameFinish the best score in PlayerPrefs is raised if it was beaten.
 */
using UnityEngine;
using System.Collections;
using Project;
using Project.Events;
using TouchScript;


namespace CYTEBEX.ValnoRio{
public class mm_basicGameRules : MonoBehaviour, IEventListener<GameEvent>, IGameplayElement
{
	/// <summary>
	/// Only the first enabled instance to wake claims inst; later ones still run but cannot be
	/// reached through it.
	/// </summary>
	public static mm_basicGameRules inst;
		public float gameTimer;
    public string prefsScoreString = "bestScore";

        public float actionTimer = 0.5f;
        public bool initialized;
        public GameObject tutorialObject;

        private DifficultyParameters _difficultyParams = new DifficultyParameters ();

        void IGameplayElement.GameStart(IGameplayContext cont)
	    {
            // initialize runs on the first GameStart only; later starts just reset gameTimer.
            if (!initialized)
            {
                initialize();
                initialized = true;
            }
	        gameTimer = 0;
	    }

	void IGameplayElement.GameUpdate(IGameplayContext cont)
		{
		// Starts the timer again after a stop, but only once a point has been scored and while
		// time remains.
		if (cont.Score > 0 && !cont.Time.IsOver && cont.Time.Stopped)
		{
			cont.Time.Start();
		}

		gameTimer += cont.Time.DeltaTime;
		gameplay();
		}

	    void IGameplayElement.GameFinish(IGameplayContext context)
	    {
		    finalize();

		    var prevScore = PlayerPrefs.GetInt(prefsScoreString, 0);

        
			// The best score is kept under the prefsScoreString key and is only ever raised.
			if (score > prevScore) {
				PlayerPrefs.SetInt (prefsScoreString, score);
			}
	    }

		void IEventListener<GameEvent>.HandleEvent(GameEvent e)
		{
			if (e.Special == GameEvent.STARTED)
			{
				Gameplay.Context.Time.Start();
			}
		}




		public virtual float timeMax
		{
		get
		{
			return Gameplay.Context.Game.GetCurrentTimeLimit();
		}
		}

		public float timeLeft
		{
		get
		{
			return Gameplay.Context.Time.TimerValue;
		}
		}

		public float timeElapsed
		{
		get
		{
			return Gameplay.Context.Time.Value;
		}
		}

	    public int score
        {
		    get { return Gameplay.Context.Score; }
	    }

		public DifficultyParameters DifficultyParams 
		{
			get { return _difficultyParams; }
		}

		public virtual void Awake()
		{
		if (enabled && inst == null)
		{
			inst = this;
		}

			// When no context exists yet, Gameplay is initialised with a TestContext before the
			// difficulty parameters are read from it.
			if (Gameplay.Context == null)
			{
				Gameplay.Init(new Project.Examples.TestContext());
			}

		    _difficultyParams = Gameplay.GetDifficultyParameters();
		}

		// Use this for initialization
		public virtual void Start ()
		{

	        StartCoroutine(startGameRules());

	    }

        public IEnumerator startGameRules()
        {
            tutorialObject.SetActive(true);
            // Polls once per frame until any touch is down.
            while (TouchManager.Instance.NumberOfTouches <= 0)
            {
                yield return 0;
            }
            tutorialObject.SetActive(false);

            Gameplay.Run();
            yield return null;
        }

        public virtual void reset()
	{
			Gameplay.Restart();
	}

	public virtual void finalize()
	{
	}

	public virtual void initialize()
	{
	}

	public void applyTimeChange(float ftime, Vector3 fpos)
	{
            Gameplay.Context.Time.AddLimit(ftime);
			Gameplay.Context.Time.Start();

			GameObject res;
			// A change of exactly 0 loads the minus prefab, and the prefab names stay fixed
			// whatever ftime is: an ftime of 3 still loads TimerValue+5.
			if(ftime>0)
			{
				res = Resources.Load<GameObject>("TimerValue+5");
			}
			else
			{
				res = Resources.Load<GameObject>("TimerValue-5");
			}
			
			Instantiate (res, fpos, Quaternion.identity);
	}

	public void applyScoreChange(int fscore, Vector3 fpos)
	{
		    Gameplay.Context.AddScore(fscore);
			GameObject res = Resources.Load<GameObject>("ScoreValue");
			res = (GameObject)Instantiate (res, fpos, Quaternion.identity);
			// Expects the ScoreValue prefab to carry mm_screenMessage; a change of 10 shows as
			// "+10".
			res.GetComponent<mm_screenMessage>().text = "+" + fscore;
	}

	public virtual void gameplay()
	{
	}
    
		public virtual void OnEnable()
		{
			Gameplay.AddElement(this);

			Notification<GameEvent>.AddListener(this);
		}

		public virtual void OnDisable()
		{
			Notification<GameEvent>.RemoveListener(this);

			Gameplay.RemoveElement(this);
		}

    public void PlaySound(AudioClip clip)
    {
        if (clip == null)
            return;
    }

    public void PlayOneOfSounds(AudioClip[] clips)
    {
    }
}
}
