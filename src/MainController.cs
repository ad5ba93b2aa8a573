/*
 * State machine for the Main scene that opens on the instructions state; showing instructions also
 * closes the floating menu.
 */
using UnityEngine;

public class MainController : StateMachine
{
    public FloatingMenuController menuCtrl;

    public void ShowDefault()
    {
        ChangeState<MainDefaultState>();
    }

    public void ShowInstructions()
    {
        menuCtrl.CloseMenu();

        ChangeState<MainInstructionsState>();
    }

    void Awake()
    {
        ShowInstructions();
    }
}
