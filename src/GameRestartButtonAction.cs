/// <summary>
/// Closes the menu and restarts the memory game through MemoryController.
/// </summary>
public class GameRestartButtonAction : BaseGameButtonAction
{
    public override void Execute()
    {
        base.Execute();

        memoryController.Restart();
    }
}
