/// <summary>
/// Closes the menu and loads Home, pushing the current scene onto the history.
/// </summary>
public class GameHomeButtonAction : BaseGameButtonAction
{
    public override void Execute()
    {
        base.Execute();

        ApplicationController.Instance.LoadScene(ApplicationController.Scenes.Home);
    }
}
