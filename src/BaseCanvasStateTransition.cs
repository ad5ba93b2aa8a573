using UnityEngine;

/// <summary>
/// How a BaseCanvasState shows and hides its canvas; the base does nothing.
/// </summary>
public abstract class BaseCanvasStateTransition : ScriptableObject
{
    public virtual void Init(BaseCanvasState state)
    {
    }

    public virtual void Enter(BaseCanvasState state)
    {
    }

    public virtual void Exit(BaseCanvasState state)
    {
    }
}
