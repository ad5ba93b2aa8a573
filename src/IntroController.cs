/*
 * Waits five seconds after the intro scene starts, then has ApplicationController load the
 * configured first scene.
 */
using System.Collections;
using UnityEngine;

public class IntroController : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(IntroAnimation());
    }

    IEnumerator IntroAnimation()
    {
        yield return new WaitForSeconds(5);

        ApplicationController.Instance.LoadFirstScene();
    }
}
