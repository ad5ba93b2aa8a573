/// <summary>
/// Opens the memory game scene.
/// </summary>
public class MainGameButtonAction : BaseFloatingMenuButtonAction
{
    public override void Execute()
    {
        base.Execute();

        Singleton<ApplicationController>.Instance.LoadScene(ApplicationController.Scenes.Game);
    }
}
