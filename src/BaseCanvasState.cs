/*
 * A State that shows its canvas on Enter and hides it on Exit, handing both to the transition
 * asset when one is assigned and otherwise toggling the canvas active flag directly.
 */
using UnityEngine;

public class BaseCanvasState : State
{
    public GameObject canvas;
    public BaseCanvasStateTransition transition;

    [HideInInspector]
    public CanvasGroup canvasGroup;

    protected virtual void Awake()
    {
        // canvasGroup is cached before the transition's Init runs, because transitions read it to
        // fade the canvas.
        if (canvas)
        {
            canvasGroup = canvas.GetComponent<CanvasGroup>();
        }

        if (transition)
        {
            transition.Init(this);
        }
        else if (canvas)
        {
            canvas.SetActive(false);
        }
    }

    public override void Enter()
    {
        base.Enter();

        if (transition)
        {
            transition.Enter(this);
        }
        else if (canvas)
        {
            canvas.SetActive(true);
        }
    }

    public override void Exit()
    {
        base.Exit();

        if (transition)
        {
            transition.Exit(this);
        }
        else if (canvas)
        {
            canvas.SetActive(false);
        }
    }
}
