/*
 * Runs a game session as a static state machine (None, Initialized, Playing, Paused, Finished)
 * driven by one MonoBehaviour instance. Init sets up the session, while Run, Pause, Resume and
 * Finish only record a requested state, which UpdateState applies in Start and at the end of each
 * Update. Registered elements get GameStart, then GameUpdate each frame while Playing, then
 * GameFinish, and each transition posts a GameEvent. All fields are static, so the session and
 * element list are shared by every caller and outlive any single component.
 */
using UnityEngine;
using System.Collections.Generic;
using Project;
using Project.Events;

namespace Project
{
    public sealed class Gameplay : MonoBehaviour
    {
        private enum GameplayState
        {
            None,
            Initialized,
            Playing,
            Paused,
            Finished
        };

        private static GameplayState _state = GameplayState.None;
        private static Gameplay _instance = null;
        private static IGameplayContext _context = null;
        private static List<IGameplayElement> _elements = new List<IGameplayElement>();
        /// <summary>
        /// Pending transition, where None means nothing is pending. A request that matches no rule
        /// in UpdateState stays stored until a later ChangeState clears it.
        /// </summary>
        private static GameplayState _requestedState = GameplayState.None;

        public static IGameplayContext Context
        {
            get
            {
                return _context;
            }
        }

        public static DifficultyParameters GetDifficultyParameters()
        {
            // Needs Init to have run first, since _context is used without a null check. Asks
            // _context.Game.difficulty for the parameters that match _context.Difficulty.
            return _context.Game.difficulty.GetParameters(_context.Difficulty);
        }

        public static void AddElement(object element)
        {
            if(element == null)
                return;
            
            // Objects that don't implement IGameplayElement are ignored. An element already in the
            // list isn't added again, so it gets each call once.
            if(element is IGameplayElement)
            {
                IGameplayElement cmp = (IGameplayElement) element;
                if(!_elements.Contains(cmp))
                {
                    _elements.Add(cmp);
                }
            }

        }

        public static void RemoveElement(object element)
        {
            if(element == null)
                return;
            
            if(element is IGameplayElement)
            {
                _elements.Remove((IGameplayElement) element);
            }
        }

        void Awake()
        {
            // Keeps a single live instance: a second component destroys itself, which removes only
            // the component and not its GameObject.
            if(_instance != null && _instance != this)
            {
                Destroy(this);
                return;
            }

            _instance = this;
        }

        void Start()
        {
            UpdateState();
        }

        void Update()
        {
            if(_context == null)
                return;

            // While not Playing, the context still gets a zero time step, so it refreshes without
            // advancing time, and elements get no GameUpdate.
            if (InState(GameplayState.Playing) )
            { 
                _context.Update(Time.deltaTime);

                foreach(IGameplayElement element in _elements)
                {
                    element.GameUpdate(_context);
                }
            }
            else
            {
                _context.Update(0f); // for non-animated things
            }

            // Transitions run after this frame's updates, so a Pause requested inside GameUpdate
            // takes effect at the end of the same frame.
            UpdateState();
        }

        private static void RequestState(GameplayState newState)
        {
            _requestedState = newState;
        }

        private static void ChangeState(GameplayState newState)
        {
            if(_context == null)
                return;
            
            _state = newState;
            _requestedState = GameplayState.None;

            Debug.Log("GameState: " + newState.ToString());
        }

        private static bool InState(GameplayState aState)
        {
            return _context != null && _state == aState;
        }

        void UpdateState()
        {
            // At most one transition happens per call, and Finished wins over any other request
            // from Playing or Paused. Example: after Init (Initialized) and Run (request Playing),
            // the next call runs doStart and the state becomes Playing.
            if(InState(GameplayState.Playing) || InState(GameplayState.Paused))
            {
                if(_requestedState == GameplayState.Finished)
                {
                    doFinish();
                    return;
                }
            }
            if(InState(GameplayState.Initialized) && _requestedState == GameplayState.Playing)
            {
                doStart();
                return;
            }
            if(InState(GameplayState.Playing) && _requestedState == GameplayState.Paused)
            {
                doPause();
                return;
            }
            if(InState(GameplayState.Paused) && _requestedState == GameplayState.Playing)
            {
                doResume();
                return;
            }
        }

        void doPause()
        {
            ChangeState(GameplayState.Paused);
            Notification<GameEvent>.Notify(new GameEvent(_context.Game, GameEvent.PAUSED));
        }

        void doResume()
        {
            ChangeState(GameplayState.Playing);
            Notification<GameEvent>.Notify(new GameEvent(_context.Game, GameEvent.RESUME));
        }

        void doStart()
        {
            // Elements are started before the state changes, so IsPlaying is still false inside
            // GameStart and during the STARTED notification.
            foreach(IGameplayElement element in _elements)
            {
                element.GameStart(_context);
            }

            Notification<GameEvent>.Notify(new GameEvent(_context.Game, GameEvent.STARTED));
            ChangeState(GameplayState.Playing);
        }

        void doFinish()
        {
            // The state is set first, so Finished already reads true when elements get GameFinish
            // and listeners get FINISHED.
            ChangeState(GameplayState.Finished);

            foreach(IGameplayElement element in _elements)
            {
                element.GameFinish(_context);
            }

            // Notify the event system.
            Notification<GameEvent>.Notify(new GameEvent(_context.Game, GameEvent.FINISHED));
        }

        void OnDestroy()
        {
            if(_instance == this)
            {
                _instance = null;
            }
        }

        public static void Run()
        {
            // AddComponent runs Awake at once, and Awake also registers the new instance. The
            // requested start only takes effect once Init has supplied a context.
            if(_instance == null)
            {
                GameObject gm = new GameObject("#Gameplay");
                _instance = gm.AddComponent<Gameplay>();
            }
            Resume();
        }

        public static bool IsPlaying
        {
            get
            {
                return InState(GameplayState.Playing);
            }
        }
        public static bool Paused
        {
            get
            {
                return InState(GameplayState.Paused);
            }
        }

        public static void Init(IGameplayContext context)
        {
            _context = context;
            _context.Reset();
            ChangeState(GameplayState.Initialized);
        }

        public static void Restart()
        {
            // Requires a prior Init. After the reset and the request, the next UpdateState calls
            // doStart again, so elements receive another GameStart.
            _context.Reset();
            ChangeState(GameplayState.Initialized);
            Resume();
        }

        public static void Pause()
        {
            RequestState(GameplayState.Paused);
        }

        public static void Resume()
        {
            RequestState(GameplayState.Playing);
        }

        public static void Finish()
        {
            RequestState(GameplayState.Finished);
        }

        public static bool Finished
        {
            get
            {
                return InState(GameplayState.Finished);
            }
        }
    }
}
