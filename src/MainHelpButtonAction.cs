/*
 * Menu button that shows the Main scene's instructions, finding MainController in the scene when
 * none is assigned.
 */
using UnityEngine;

public class MainHelpButtonAction : BaseFloatingMenuButtonAction
{
    public MainController mainController;

    public override void Execute()
    {
        base.Execute();

        mainController.ShowInstructions();
    }

    protected override void FindObjects()
    {
        base.FindObjects();

        if (!mainController)
        {
            mainController = FindObjectOfType<MainController>();
        }
    }
}
