/*
 * Base for Main-scene canvas states, giving each one the MainController on its own GameObject.
 */
using UnityEngine;

public class BaseMainState : BaseCanvasState
{
    protected MainController mainCtrl;

    protected override void Awake()
    {
        base.Awake();

        mainCtrl = GetComponent<MainController>();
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
