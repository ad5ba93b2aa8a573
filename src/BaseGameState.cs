/*
 * Base for game-scene canvas states, giving each one the GameController on its own GameObject.
 */
using UnityEngine;

public class BaseGameState : BaseCanvasState
{
    protected GameController gameController;

    protected override void Awake()
    {
        base.Awake();

        gameController = GetComponent<GameController>();
    }

    public override void Enter()
    {
        base.Enter();
    }

    public override void Exit()
    {
        base.Exit();
    }
}
