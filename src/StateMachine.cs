/*
 * Holds one current State and switches it by exiting the old state before entering the new one.
 * States are components on the same GameObject, and GetState adds them on demand.
 */
using UnityEngine;

public class StateMachine : MonoBehaviour
{
    protected State _currentState;
    protected bool _inTransition;

    public virtual State CurrentState
    {
        get { return _currentState; }
        set { Transition(value); }
    }

    public virtual T GetState<T>() where T : State
    {
        T state = GetComponent<T>();

        if (state == null)
        {
            state = gameObject.AddComponent<T>();
        }

        return state;
    }

    public virtual void ChangeState<T>() where T : State
    {
        CurrentState = GetState<T>();
    }

    protected virtual void Transition(State value)
    {
        // Selecting the current state again does nothing. A change requested from inside Exit or
        // Enter is dropped, not queued.
        if (_currentState == value || _inTransition)
        {
            return;
        }

        _inTransition = true;

        if (_currentState != null)
        {
            _currentState.Exit();
        }

        _currentState = value;

        if (_currentState != null)
        {
            _currentState.Enter();
        }

        _inTransition = false;
    }
}
