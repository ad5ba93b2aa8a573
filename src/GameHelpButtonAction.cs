/// <summary>
/// Closes the menu and returns the game to its intro state.
/// </summary>
public class GameHelpButtonAction : BaseGameButtonAction
{
    public override void Execute()
    {
        base.Execute();

        gameController.ShowIntro();
    }
}
