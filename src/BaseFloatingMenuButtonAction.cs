/*
 * Base for floating-menu buttons: running any action closes the menu, and the menu controller is
 * found in the scene when none is assigned.
 */
using UnityEngine;

public class BaseFloatingMenuButtonAction : ButtonAction
{
    public FloatingMenuController floatingMenuController;

    public override void Execute()
    {
        base.Execute();

        floatingMenuController.CloseMenu();
    }

    protected override void FindObjects()
    {
        base.FindObjects();

        if (!floatingMenuController)
        {
            floatingMenuController = FindObjectOfType<FloatingMenuController>();
        }
    }
}
