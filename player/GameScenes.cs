/*
 * Builds the game's four scenes in code. Register passes SceneManager.AddBuildScene a build index,
 * a name and a builder method for each ApplicationController.Scenes value. Each builder starts
 * with Common, then creates its controllers, panels and buttons through Add and connects buttons
 * to controller methods with onClick listeners. Set fills private serialized fields by reflection.
 * Menu, Panel and State hold the construction steps that the Main and Game scenes share, and every
 * canvas state made by State gets the same fade transition.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The four scenes of the build settings, built from the game's components with their serialized
/// fields set as the Unity scene files would hold them.
/// </summary>
public static class GameScenes
{
    /// <summary>
    /// One instance serves every BaseCanvasState built through State in all four scenes, so
    /// anything it keeps is shared between those states.
    /// </summary>
    private static readonly FadeCanvasStateTransition fade = ScriptableObject.CreateInstance<FadeCanvasStateTransition>();

    public static void Register()
    {
        SceneManager.AddBuildScene((int)ApplicationController.Scenes.Intro, "Intro", IntroScene);
        SceneManager.AddBuildScene((int)ApplicationController.Scenes.Home, "Home", HomeScene);
        SceneManager.AddBuildScene((int)ApplicationController.Scenes.Main, "Main", MainScene);
        SceneManager.AddBuildScene((int)ApplicationController.Scenes.Game, "Game", GameScene);
    }

    private static void IntroScene()
    {
        Common();
        Add<IntroController>("IntroController");
        // The animation goes on the same Logo object as the Image that Add created.
        SpriteSheetAnimation logo = Add<Image>("Logo").gameObject.AddComponent<SpriteSheetAnimation>();
        logo.spriteName = "Logo";
        logo.autoPlay = true;
        // m_Fps is private, so it is written by reflection, as the scene file would set it.
        Set(logo, "m_Fps", 10f);
    }

    private static void HomeScene()
    {
        Common();
        HomeController home = Add<HomeController>("HomeController");
        GridLayoutGroup grid = Add<GridLayoutGroup>("Grid");
        grid.spacing = new Vector2(20, 20);
        ((RectTransform)grid.transform).sizeDelta = new Vector2(500, 300);
        grid.gameObject.AddComponent<HomeGridController>();
        // These two grid buttons, named Main and Game, call HomeController methods; Player's click
        // command finds them by these names.
        Add<SFXButtonAction>("Main", grid.transform).GetComponent<Button>().onClick.AddListener(home.ShowMain);
        Add<SFXButtonAction>("Game", grid.transform).GetComponent<Button>().onClick.AddListener(home.ShowGame);
    }

    private static void MainScene()
    {
        Common();
        // Each tuple gives a drawer object's name and the component type added to it; Menu also
        // appends an Audio button after these three.
        FloatingMenuController menu = Menu(("Help", typeof(MainHelpButtonAction)), ("Home", typeof(MainHomeButtonAction)), ("Game", typeof(MainGameButtonAction)));

        GameObject instructions = Panel("Instructions");
        InstructionsController steps = Add<InstructionsController>("Steps", instructions.transform);
        // This gives the children Step1 to Step3 under Steps, with sprites from
        // Resources/Instructions/Step1 to Step3.
        for (int i = 1; i <= 3; ++i)
        {
            Add<Image>("Step" + i, steps.transform).sprite = Resources.Load<Sprite>("Instructions/Step" + i);
        }
        // Next and Prev are siblings of Steps under Instructions, not children of it.
        steps.nextButton = Add<Button>("Next", instructions.transform);
        steps.prevButton = Add<Button>("Prev", instructions.transform);
        Button close = Add<Button>("Close", instructions.transform);

        GameObject map = Panel("Map");
        // Both map buttons get this one data asset.
        MapButtonData data = ScriptableObject.CreateInstance<MapButtonData>();
        for (int i = 1; i <= 2; ++i)
        {
            Add<MapButtonController>("Map" + i, map.transform).data = data;
        }

        // Both canvas states are added before MainController, so they are already on the host when
        // the controller is added.
        GameObject host = new GameObject("MainController");
        State<MainDefaultState>(host, map);
        State<MainInstructionsState>(host, instructions);
        MainController main = host.AddComponent<MainController>();
        main.menuCtrl = menu;
        close.onClick.AddListener(main.ShowDefault);
    }

    private static void GameScene()
    {
        Common();
        Menu(("Help", typeof(GameHelpButtonAction)), ("Home", typeof(GameHomeButtonAction)), ("Restart", typeof(GameRestartButtonAction)));

        GameObject intro = Panel("IntroPanel");
        Button play = Add<Button>("Play", intro.transform);

        GameObject board = Panel("PlayPanel");
        MemoryController memory = Add<MemoryController>("Memory", board.transform);
        memory.faceSprites = Resources.LoadAll<Sprite>("Cards/Faces");
        // There are two cards per face sprite. For example, 6 faces give 12 cards, named Card1 to
        // Card12.
        memory.cards = new MemoryCardController[memory.faceSprites.Length * 2];
        for (int i = 0; i < memory.cards.Length; ++i)
        {
            MemoryCardController card = Add<MemoryCardController>("Card" + (i + 1), memory.transform);
            // Each card gets a Face and a Back Image child. Both are written into private fields,
            // and only the back gets a sprite here.
            Set(card, "m_Face", Add<Image>("Face", card.transform));
            Image back = Add<Image>("Back", card.transform);
            back.sprite = Resources.Load<Sprite>("Cards/Back");
            Set(card, "m_Back", back);
            memory.cards[i] = card;
        }
        // Play calls Restart, which shuffles the faces onto the cards, resets them and invokes
        // onStart.
        play.onClick.AddListener(memory.Restart);

        GameObject win = Panel("WinPanel");
        Text points = Add<Text>("Points", win.transform);
        Add<GameRestartButtonAction>("WinRestart", win.transform);
        GameObject lose = Panel("LosePanel");
        Add<GameRestartButtonAction>("LoseRestart", lose.transform);

        GameObject host = new GameObject("GameController");
        State<GameIntroState>(host, intro);
        State<GamePlayState>(host, board);
        // State returns the typed component, so the win state's points Text can be set in the same
        // statement.
        State<GameWinState>(host, win).points = points;
        State<GameLoseState>(host, lose);
        host.AddComponent<GameController>().memoryController = memory;
    }

    /// <summary>
    /// Every scene gets these two root objects. SceneController has to be at the root because
    /// SceneController.GetController only checks root objects.
    /// </summary>
    private static void Common()
    {
        Add<Camera>("Camera");
        Add<SceneController>("SceneController");
    }

    /// <summary>
    /// The floating menu: a Menu button that toggles it and a drawer with the buttons and Audio.
    /// </summary>
    private static FloatingMenuController Menu(params (string name, Type action)[] buttons)
    {
        FloatingMenuController menu = Add<FloatingMenuController>("FloatingMenu");
        // The drawer width is a private field, so Set writes it.
        Set(menu, "m_DrawerWidth", 300f);
        Add<Button>("Menu", menu.transform).onClick.AddListener(menu.ToggleMenu);
        Transform drawer = Add<RectTransform>("Drawer", menu.transform);
        foreach ((string name, Type action) in buttons)
        {
            Add<RectTransform>(name, drawer).gameObject.AddComponent(action);
        }
        // Audio is always the last child of the drawer, after the given buttons.
        AudioToggleButtonAction audio = Add<AudioToggleButtonAction>("Audio", drawer);
        audio.audioOnSprite = Resources.Load<Sprite>("UI/AudioOn");
        audio.audioOffSprite = Resources.Load<Sprite>("UI/AudioOff");
        // The Image starts with the on sprite.
        audio.gameObject.AddComponent<Image>().sprite = audio.audioOnSprite;
        return menu;
    }

    private static GameObject Panel(string name)
    {
        // A panel is a root object carrying a CanvasGroup. Player's show command prints that
        // group's alpha.
        return Add<CanvasGroup>(name).gameObject;
    }

    private static T State<T>(GameObject host, GameObject canvas) where T : BaseCanvasState
    {
        T state = host.AddComponent<T>();
        state.canvas = canvas;
        state.transition = fade;
        return state;
    }

    private static T Add<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the object at the scene root. With false, the object keeps its
        // local position rather than its world position.
        go.transform.SetParent(parent, false);
        // If the new object already has a T, such as its Transform, that component is returned and
        // no second one is added.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Sets a private [SerializeField] field, as a scene file does.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        // With these flags, GetField finds only fields declared on the target's own type, not
        // private fields of its base classes. A name that is not found gives null, and SetValue
        // then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
