/*
 * Home-screen actions that load the Main or Game scene, each pushing the current scene onto the
 * history.
 */
using UnityEngine;

public class HomeController : MonoBehaviour
{
    public void ShowMain()
    {
        ApplicationController.Instance.LoadScene(ApplicationController.Scenes.Main);
    }

    public void ShowGame()
    {
        ApplicationController.Instance.LoadScene(ApplicationController.Scenes.Game);
    }
}
