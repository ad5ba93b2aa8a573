/*
 * Base for game-scene menu buttons; it fills unassigned GameController and MemoryController
 * references with ones found in the scene.
 */
using UnityEngine;

public class BaseGameButtonAction : BaseFloatingMenuButtonAction
{
    public GameController gameController;
    public MemoryController memoryController;

    protected override void FindObjects()
    {
        base.FindObjects();

        if (!gameController)
        {
            gameController = FindObjectOfType<GameController>();
        }

        if (!memoryController)
        {
            memoryController = FindObjectOfType<MemoryController>();
        }
    }
}
