/*
 * GameObjectState wraps a GameObject as an IState whose activation toggles the object and ignores
 * a null object. StateMachine keeps one current state active and deactivates the previous one on
 * each change. PushState saves the current state on a stack so that PopState can return to it, and
 * Run first deactivates every other listed state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace JalbeBex
{
    public class GameObjectState : IState
    {
        private GameObject _obj;
        public GameObject Obj { get { return _obj; } }

        public GameObjectState(GameObject obj)
        {
            _obj = obj;
        }

        public void SetActive(bool value)
        {
            if (_obj != null)
            {
                _obj.SetActive(value);
            }
        }
    }

    public class StateMachine<TState> where TState : class, IState
    {
        private TState _currentState;
        private Stack<TState> _stateStack;

        public StateMachine()
        {
        }

        public TState СurrentState { get { return _currentState; } }

        public void Reset()
        {
            if (_stateStack != null)
            {
                _stateStack.Clear();
            }
            ChangeState(null);
        }

        public void Run(IEnumerable<TState> states, TState state)
        {
            if (states != null)
            {
                foreach (var otherState in states)
                {
                    // The chosen state is skipped here, so it is not switched off and then on
                    // again.
                    if (otherState != state)
                    {
                        otherState.SetActive(false);
                    }
                }
            }
            ChangeState(state);
        }

        public void ChangeState(TState newState)
        {
            if (newState == null)
            {
                return;
            }

            // Changing to the state that is already current leaves it active and only calls
            // SetActive(true) again.
            if (_currentState != null && newState != _currentState)
            {
                _currentState.SetActive(false);
            }

            _currentState = newState;

            if (_currentState != null)
            {
                _currentState.SetActive(true);
            }
        }

        public void PushState(TState newState)
        {
            if (newState == null)
            {
                return;
            }

            if (_stateStack == null)
            {
                _stateStack = new Stack<TState>();
            }

            // The stack is created on the first push. With no current state, nothing is saved, and
            // a later pop has nothing to return to.
            if (_currentState != null)
            {
                _stateStack.Push(_currentState);
            }
            ChangeState(newState);
        }

        public void PopState()
        {
            if (_stateStack == null)
            {
                return;
            }
            // Popping an empty or never-used stack leaves the current state as it is.
            if (_stateStack.Count == 0)
            {
                return;
            }
            ChangeState(_stateStack.Pop());
        }
    }
}
