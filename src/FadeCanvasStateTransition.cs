/*
 * A transition asset that fades a state's CanvasGroup in over 0.3 seconds on Enter and out on
 * Exit. Init snaps the canvas hidden at once, with no tween.
 */
using DG.Tweening;
using UnityEngine;

[CreateAssetMenu]
public class FadeCanvasStateTransition : BaseCanvasStateTransition
{
    public override void Init(BaseCanvasState state)
    {
        base.Init(state);

        DoTransition(state, false, true);
    }

    public override void Enter(BaseCanvasState state)
    {
        base.Enter(state);

        DoTransition(state, true);
    }

    public override void Exit(BaseCanvasState state)
    {
        base.Exit(state);

        DoTransition(state, false);
    }

    private void DoTransition(BaseCanvasState state, bool active, bool instant = false)
    {
        if (instant)
        {
            if (state.canvasGroup)
            {
                state.canvasGroup.alpha = active ? 1 : 0;
            }

            if (state.canvas)
            {
                state.canvas.SetActive(active);
            }
        }
        else
        {
            if (active)
            {
                // On entering, the canvas moves last among its siblings, so it draws above them.
                state.canvas.transform.SetAsLastSibling();
            }

            if (state.canvasGroup)
            {
                if (active)
                {
                    state.canvas.SetActive(true);
                }

                // DOKill stops a fade still running in the other direction, so two tweens never
                // fight over alpha.
                state.canvasGroup.DOKill();
                state.canvasGroup.DOFade(active ? 1 : 0, 0.3f).OnComplete(() =>
                {
                    // The canvas is deactivated only after the fade to zero finishes, so it stays
                    // visible while fading out.
                    if (!active)
                    {
                        state.canvas.SetActive(false);
                    }
                });
            }
            else if (state.canvas)
            {
                // Without a CanvasGroup there is nothing to fade, so the canvas just toggles.
                state.canvas.SetActive(active);
            }
        }
    }
}
