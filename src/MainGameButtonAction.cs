/// <summary>
/// Closes the menu and loads the Game scene, pushing the current scene onto the history.
/// </summary>
public class MainGameButtonAction : BaseFloatingMenuButtonAction
{
    public override void Execute()
    {
        base.Execute();

        ApplicationController.Instance.LoadScene(ApplicationController.Scenes.Game);
    }
}
