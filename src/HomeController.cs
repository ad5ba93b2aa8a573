using UnityEngine;

/// <summary>
/// Home menu entry points into the Main and Game scenes.
/// </summary>
public class HomeController : MonoBehaviour
{
    public void ShowMain()
    {
        Singleton<ApplicationController>.Instance.LoadScene(ApplicationController.Scenes.Main);
    }

    public void ShowGame()
    {
        Singleton<ApplicationController>.Instance.LoadScene(ApplicationController.Scenes.Game);
    }
}
