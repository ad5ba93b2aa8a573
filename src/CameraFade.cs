/*
 * Fades the view to and from a solid color by tweening the alpha of an Image on a lazily built
 * canvas parented to the main camera. GetCanvas builds the canvas and image on the first call. On
 * every call it picks overlay mode when no XR device is loaded and world space otherwise. FadeOut,
 * FadeIn and FadeTo are coroutines that must be run with StartCoroutine, and each yields until its
 * DOTween tween completes.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CameraFade : Singleton<CameraFade>
{
    private GameObject canvasObject;
    private Canvas canvas;
    private Image image;

    private Color32 _fadeColor = new Color32(0, 0, 0, 0);

    public float fadeDuration = 0.3f;

    public Color fadeColor
    {
        get { return _fadeColor; }
        set { _fadeColor = value; }
    }

    public GameObject GetCanvas()
    {

        if (canvasObject == null)
        {
            canvasObject = new GameObject();
            canvas = canvasObject.AddComponent<Canvas>();
            // The high sorting order draws the fade above canvases with a lower order.
            canvas.sortingOrder = 1000;
            canvas.gameObject.SetActive(false);
            canvas.transform.position = new Vector3(0, 0, 1);
            canvas.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(10, 10);
            image = canvasObject.AddComponent<Image>();
            Color32 color = new Color32();
            color.r = _fadeColor.r;
            color.g = _fadeColor.g;
            color.b = _fadeColor.b;
            // The image starts fully transparent, so building the canvas does not change what is
            // on screen.
            color.a = 0;
            image.color = color;
            Debug.Log(canvas);
            // With worldPositionStays false, the local position (0,0,1) is kept, one unit in front
            // of the camera in world space mode.
            canvasObject.transform.SetParent(Camera.main.transform, false);
        }
        if (UnityEngine.XR.XRSettings.loadedDeviceName == string.Empty)
        {
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        }
        else
        {
            canvas.renderMode = RenderMode.WorldSpace;
        }


        return canvasObject;
    }

    public IEnumerator FadeOut(float duration = -1)
    {
        GetCanvas();

        canvasObject.SetActive(true);


        // Any negative duration, including the default -1, falls back to fadeDuration.
        if (duration < 0)
        {
            duration = fadeDuration;
        }

        Color32 color = new Color32();
        color.r = _fadeColor.r;
        color.g = _fadeColor.g;
        color.b = _fadeColor.b;
        color.a = 0;
        image.color = color;

        yield return image.DOFade(1, duration).WaitForCompletion();
    }

    public IEnumerator FadeIn(float duration = -1)
    {

        GetCanvas();

        canvasObject.SetActive(true);

        if (duration < 0)
        {
            duration = fadeDuration;
        }

        Color32 color = new Color32();
        color.r = _fadeColor.r;
        color.g = _fadeColor.g;
        color.b = _fadeColor.b;
        color.a = 255;
        image.color = color;

        yield return image.DOFade(0, duration).WaitForCompletion();

        // The canvas is deactivated once it is fully clear, so it stops drawing. FadeOut instead
        // leaves it active and opaque.
        canvasObject.SetActive(false);
    }

    public IEnumerator FadeTo(Color color, float duration, bool isFadeOut = true)
    {
        GetCanvas();

        canvasObject.SetActive(true);

        yield return image.DOColor(color, duration).WaitForCompletion();

        // When isFadeOut is true the canvas is hidden after the tween, whatever alpha the target
        // color has.
        if (isFadeOut)
        {
            canvasObject.SetActive(false);
        }
    }
}
