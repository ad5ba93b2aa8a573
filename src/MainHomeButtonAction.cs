/// <summary>
/// Returns to the Home scene.
/// </summary>
public class MainHomeButtonAction : BaseFloatingMenuButtonAction
{
    public override void Execute()
    {
        base.Execute();

        Singleton<ApplicationController>.Instance.LoadScene(ApplicationController.Scenes.Home);
    }
}
