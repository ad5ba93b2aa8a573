/*
 * Runs app-wide services from one singleton: scene loading with a history stack, orientation
 * rules, a login flag kept in PlayerPrefs, and image download into sprites. Every scene change
 * goes through LoadSceneAsync. It pushes the outgoing build index to History unless going back,
 * then starts an async load held before activation. It waits for the old scene's SceneController
 * to transition out, activates the new scene, raises OnSceneLoaded and starts the new scene's
 * transition in. Scenes values double as build indices, so the enum order must match the build
 * order.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ApplicationController : Singleton<ApplicationController>
{
    /// <summary>
    /// Cast both ways against build indices, so Intro must be build index 0, Home 1, Main 2 and
    /// Game 3.
    /// </summary>
    public enum Scenes { Intro, Home, Main, Game }
    public delegate void LoginResultDelegate(bool success, string error = null);
    /// <summary>
    /// Both events start with an empty handler, so raising them with no subscribers does not throw.
    /// </summary>
    public event LoginResultDelegate OnLoginResult = (bool success, string error) => { };
    public delegate void SceneLoadedDelegate(Scenes scene);
    public event SceneLoadedDelegate OnSceneLoaded = (Scenes scene) => { };

    public ApplicationSettings settings { get; private set; }
    public Scenes currentScene { get; private set; }

    void Awake()
    {
        CameraFade.Instance.fadeColor = new Color32(0, 0, 0, 255);
        // Resources.Load returns null when no asset of this name exists, and GetFirstScene then
        // throws on the settings access.
        settings = Resources.Load<ApplicationSettings>("ApplicationSettings");
        currentScene = (Scenes)SceneManager.GetActiveScene().buildIndex;
    }

    void Start()
    {
        
    }

    /// <summary>
    /// Forces the current orientation to an allowed one when it is not allowed, then limits
    /// autorotation to the allowed set. Example: current Portrait with portrait false and
    /// landscapeLeft true switches to LandscapeLeft first. LandscapeLeft wins over LandscapeRight,
    /// and Portrait over PortraitUpsideDown, when both are allowed.
    /// </summary>
    public void SetOrientation(bool portrait, bool portraitUpsideDown, bool landscapeLeft, bool landscapeRight)
    {
        // https://stackoverflow.com/questions/35345358/force-portrait-only-in-my-apps-for-iphone-and-ipad-in-unity/35415416#35415416
        if ((Screen.orientation == ScreenOrientation.Portrait && !portrait)
            || (Screen.orientation == ScreenOrientation.PortraitUpsideDown && !portraitUpsideDown))
        {
            if (landscapeLeft)
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
            else if (landscapeRight)
            {
                Screen.orientation = ScreenOrientation.LandscapeRight;
            }
        }
        else if ((Screen.orientation == ScreenOrientation.LandscapeLeft && !landscapeLeft)
            || (Screen.orientation == ScreenOrientation.LandscapeRight && !landscapeRight))
        {
            if (portrait)
            {
                Screen.orientation = ScreenOrientation.Portrait;
            }
            else if (portraitUpsideDown)
            {
                Screen.orientation = ScreenOrientation.PortraitUpsideDown;
            }
        }

        // https://answers.unity.com/questions/790644/ipad-landscape-orientation.html
        Screen.autorotateToPortrait = portrait;
        Screen.autorotateToPortraitUpsideDown = portraitUpsideDown;
        Screen.autorotateToLandscapeLeft = landscapeLeft;
        Screen.autorotateToLandscapeRight = landscapeRight;
        // Set last so the device may rotate again, but only among the orientations enabled above.
        Screen.orientation = ScreenOrientation.AutoRotation;

        Debug.Log("[SetOrientation]"
            + "  Orientation: " + Screen.orientation
            + "| AutorotateToPortrait: " + Screen.autorotateToPortrait
            + "| AutorotateToPortraitUpsideDown: " + Screen.autorotateToPortraitUpsideDown
            + "| AutorotateToLandscapeLeft: " + Screen.autorotateToLandscapeLeft
            + "| AutorotateToLandscapeRight: " + Screen.autorotateToLandscapeRight);
    }

    public void LoadFirstScene()
    {
        LoadScene(this.GetFirstScene());
    }

    /// <summary>
    /// Intro is mapped to Home because the intro scene itself calls LoadFirstScene when its wait
    /// ends; returning Intro would load it again.
    /// </summary>
    public Scenes GetFirstScene()
    {
        if (settings.firstScene == Scenes.Intro)
        {
            return Scenes.Home;
        }

        return settings.firstScene;
    }

    public void LoadScene(Scenes scene)
    {
        StartCoroutine(LoadSceneAsync(scene));
    }

    public void LoadScene(int scene)
    {
        StartCoroutine(LoadSceneAsync(scene));
    }

    /// <summary>
    /// Does nothing when History has no entry; Pop takes the entry, and going back pushes none.
    /// </summary>
    public void Back()
    {
        object result = History.Instance.Pop();
        if (result != null)
        {
            StartCoroutine(LoadSceneAsync((int)result, false));
        }
    }

    /// <summary>
    /// Like Back, but loads fallback when History is empty; neither path pushes history, so the
    /// stack only shrinks.
    /// </summary>
    public void Back(Scenes fallback)
    {
        object result = History.Instance.Pop();
        if (result != null)
        {
            StartCoroutine(LoadSceneAsync((int)result, false));
        }
        else
        {
            StartCoroutine(LoadSceneAsync((int)fallback, false));
        }
    }

    protected IEnumerator TransitionOut(Scene scene)
    {
        SceneController ctrl = SceneController.GetController(scene);

        // If there's a controller, then call it's transition. Otherwise skip.
        if (ctrl != null)
        {
            yield return StartCoroutine(ctrl.TransitionOut());
        }
    }

    protected IEnumerator TransitionIn(Scene scene)
    {
        SceneController ctrl = SceneController.GetController(scene);

        if (ctrl != null)
        {
            // Scenes whose controller has autoFadeIn off get no transition in from here.
            if (ctrl.autoFadeIn)
            {
                yield return StartCoroutine(ctrl.TransitionIn());
            }
        }
    }

    protected IEnumerator LoadSceneAsync(Scenes scene)
    {
        yield return LoadSceneAsync((int)scene);
    }

    /// <summary>
    /// Pushes the outgoing scene's index before loading, so Back can return to it; going back
    /// pushes none.
    /// </summary>
    protected IEnumerator LoadSceneAsync(int index, bool pushHistory = true)
    {
        // push history (current scene)
        if (pushHistory)
        {
            History.Instance.Push(SceneManager.GetActiveScene().buildIndex);
        }
        // Set as soon as loading starts, before the new scene is active.
        this.currentScene = (Scenes)index;

        // start loader
        AsyncOperation loader = SceneManager.LoadSceneAsync(index);
        // Holding activation lets the old scene play its transition out while the new one loads in
        // the background.
        loader.allowSceneActivation = false;

        // transition out first
        yield return StartCoroutine(TransitionOut(SceneManager.GetActiveScene()));

        // allow activate scene
        loader.allowSceneActivation = true;

        // wait for the scene to load
        yield return loader;
        // Raised after activation and before the transition in starts.
        OnSceneLoaded((Scenes)index);

        // and than transition in using the returned loaded scene
        Scene s = SceneManager.GetSceneByBuildIndex(index);
        if (s.isLoaded)
        {
            // Not waited on, so LoadSceneAsync finishes while the transition in may still be
            // running.
            StartCoroutine(TransitionIn(s));
        }
    }

    public void UnloadScene(Scenes scene)
    {
        Scene s = SceneManager.GetSceneByBuildIndex((int)scene);
        if (s.isLoaded)
        {
            SceneManager.UnloadSceneAsync(s);
        }
    }

    /// <summary>
    /// A coroutine that callers must run with StartCoroutine; after a one-second wait it sets the
    /// flag and reports success through OnLoginResult.
    /// </summary>
    public IEnumerator Login(string pin)
    {
        yield return new WaitForSeconds(1);

        PlayerPrefs.SetInt("loggedin", 1);

        OnLoginResult(true);
    }

    public void Logout()
    {
        PlayerPrefs.DeleteKey("loggedin");
    }

    public bool DidLogin()
    {
        // Login state is whether the key exists, not its stored value; Logout deletes it.
        return PlayerPrefs.HasKey("loggedin");
    }

    public void LoadImage(string url, System.Action<Sprite> onLoad)
    {
        StartCoroutine(LoadImageCoroutine(url, onLoad));
    }

    private IEnumerator LoadImageCoroutine(string url, System.Action<Sprite> onLoad)
    {
        WWW www = new WWW(url);

        yield return www;

        // On error only the message is logged, and onLoad is never called.
        if (string.IsNullOrEmpty(www.error) == false)
        {
            Debug.Log(www.error);
        }
        else
        {
            Texture2D downloaded = www.texture;
            // The downloaded texture is destroyed and the bytes are decoded again into this DXT1
            // texture without mipmaps; the sprite covers it fully with a centred pivot.
            Texture2D tex = new Texture2D(downloaded.width, downloaded.height, TextureFormat.DXT1, false);
            Destroy(downloaded);
            www.LoadImageIntoTexture(tex);
            Sprite thumbnail = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));

            onLoad(thumbnail);
        }

        www.Dispose();
        www = null;
    }
}
