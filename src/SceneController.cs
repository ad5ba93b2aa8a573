using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One in each scene, on a root object: fades the camera out before the scene is left and in once
/// it is loaded.
/// </summary>
public class SceneController : MonoBehaviour
{
    public bool autoFadeIn = true;

    public static SceneController GetController(Scene scene)
    {
        foreach (GameObject root in scene.GetRootGameObjects())
        {
            SceneController ctrl = root.GetComponent<SceneController>();

            if (ctrl != null)
            {
                return ctrl;
            }
        }

        return null;
    }

    public IEnumerator TransitionOut()
    {
        yield return CameraFade.Instance.FadeOut();
    }

    public IEnumerator TransitionIn()
    {
        yield return CameraFade.Instance.FadeIn();
    }
}
