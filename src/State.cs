/*
 * A base state whose Enter and Exit do nothing until a subclass overrides them.
 */
using UnityEngine;
using UnityEngine.Events;

public class State : MonoBehaviour
{
    public virtual void Enter()
    {
    }

    public virtual void Exit()
    {
    }
}
