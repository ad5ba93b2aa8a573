using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Scenes = ApplicationController.Scenes;

// The engine stand-in is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job through the player's scenes: the commands a user types, then what the objects show.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance of the test class for each test, so each test starts with an
    /// empty writer and reads back only its own output.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Reset comes first so that nothing from an earlier test remains. The scenes are registered
    /// before LoadScene, which looks the index up among them, and LoadScene builds the scene within
    /// the call before one Engine.Step runs.
    /// </summary>
    private void Start(Scenes scene)
    {
        Engine.Reset();
        Console.SetOut(output);
        GameScenes.Register();
        SceneManager.LoadScene((int)scene);
        Engine.Step();
    }

    private static void Do(params string[] commands) => Array.ForEach(commands, Player.Execute);
    private static GameObject Find(string name) => Player.Find(name);
    private static string Scene => SceneManager.GetActiveScene().name;
    private static float Alpha(string name) => Find(name).GetComponent<Image>().color.a;
    private static string Sprite(string name) => Find(name).GetComponent<Image>().sprite.name;
    private static float DrawerWidth => ((RectTransform)Find("Drawer").transform).sizeDelta.x;
    /// <summary>
    /// The count covers the whole test so far, so each assertion checks a running total, not the
    /// sounds since the previous check.
    /// </summary>
    private int Sounds => output.ToString().Split('\n').Count(l => l.StartsWith("[sound] ButtonDefault"));

    /// <summary>
    /// Groups the board's cards by face sprite, in the order faces first appear, so pairs[i][0] and
    /// pairs[i][1] share a face, while cards from different groups never do.
    /// </summary>
    private static MemoryCardController[][] Pairs()
    {
        return Find("Memory").GetComponent<MemoryController>().cards.GroupBy(c => c.faceSprite).Select(g => g.ToArray()).ToArray();
    }

    private static void Click(params MemoryCardController[] cards) => Do(cards.Select(c => "click " + c.name).ToArray());

    [Fact]
    public void IntroStepsItsFramesThenFadesIntoTheFirstScene()
    {
        Start(Scenes.Intro);
        Image logo = Find("Logo").GetComponent<Image>();
        Sprite shown = logo.sprite;
        int frames = 0;
        // Counts the steps that changed the logo sprite while Time.time is under one second; the
        // range 9 to 10 lets the last change fall on either side of that mark.
        while (Time.time < 1)
        {
            Engine.Step();
            frames += logo.sprite == shown ? 0 : 1;
            shown = logo.sprite;
        }
        Assert.InRange(frames, 9, 10);

        // About 5.1 seconds in, the scene is still Intro and the unnamed object is partly opaque.
        // 0.3 seconds later Home is loaded and that object remains. Half a second after that, it
        // is gone.
        Do("wait 4.1");
        Assert.Equal("Intro", Scene);
        Assert.InRange(Alpha("New Game Object"), 0.1f, 0.9f);
        Do("wait 0.3");
        Assert.Equal("Home", Scene);
        Assert.InRange(Alpha("New Game Object"), 0.1f, 1f);
        Do("wait 0.5");
        Assert.Null(Find("New Game Object"));
    }

    [Theory]
    [InlineData(1080, 1920, 1, 266)]
    [InlineData(1920, 1080, 2, 240)]
    public void HomeGridFitsItsColumnsToTheScreen(int width, int height, int columns, float cellWidth)
    {
        // The size is set before Start so that Home is built for it: portrait 1080 by 1920 gives
        // one column of cells 266 wide, and landscape gives two columns of cells 240 wide.
        Screen.SetResolution(width, height, false);
        Start(Scenes.Home);
        GridLayoutGroup grid = Find("Grid").GetComponent<GridLayoutGroup>();
        Assert.Equal(columns, grid.constraintCount);
        Assert.Equal(cellWidth, grid.cellSize.x);
    }

    [Fact]
    public void HomeButtonsLoadTheirScenesWithTheButtonSound()
    {
        Start(Scenes.Home);
        Do("click Main", "wait 1");
        Assert.Equal("Main", Scene);
        Assert.Equal(1, Sounds);
        Do("click Home", "wait 1", "click Game", "wait 1");
        Assert.Equal("Game", Scene);
        Assert.Equal(2, Sounds);
    }

    [Fact]
    public void MainWalksTheInstructionsAndOpensTheMapAndTheMenu()
    {
        Start(Scenes.Main);
        Do("wait 0.4");
        Assert.Equal(1, Alpha("Step1"));
        Assert.Null(Find("Prev"));
        Do("click Next", "click Next", "wait 0.4");
        Assert.Equal(0, Alpha("Step1"));
        Assert.Equal(1, Alpha("Step3"));
        Assert.Null(Find("Next"));
        Do("click Prev", "wait 0.4");
        Assert.Equal(1, Alpha("Step2"));

        // Close replaces the instructions with Map1. Menu opens the drawer to 300 wide, and Help
        // both closes it and shows the instructions again from Step1, without the map.
        Do("click Close", "wait 0.4");
        Assert.Null(Find("Instructions"));
        Assert.NotNull(Find("Map1"));
        Do("click Menu", "wait 0.4");
        Assert.Equal(300, DrawerWidth);
        Do("click Help", "wait 0.4");
        Assert.Equal(0, DrawerWidth);
        Assert.Equal(1, Alpha("Step1"));
        Assert.Null(Find("Map"));

        Do("click Game", "wait 1");
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void InstructionsEnteredWhileFadingOutStayShown()
    {
        Start(Scenes.Main);
        // Help arrives while Close is still fading the instructions out; half a second later they
        // are fully shown and Map is absent.
        Do("wait 0.4", "click Close", "click Help", "wait 0.5");
        Assert.Equal(1, Find("Instructions").GetComponent<CanvasGroup>().alpha);
        Assert.Null(Find("Map"));
    }

    [Fact]
    public void MapButtonSelectsItselfAndPlaysOnlyItsDirector()
    {
        Start(Scenes.Main);
        Do("click Close", "wait 0.4", "click Map1", "wait 0.5");
        GameObject first = Find("Map1");
        Assert.Equal(Color.black, first.GetComponent<SpriteRenderer>().color);
        Assert.Equal(PlayState.Playing, first.GetComponent<PlayableDirector>().state);

        Do("click Map2", "wait 0.1");
        Assert.Equal(Color.white, first.GetComponent<SpriteRenderer>().color);
        Assert.Equal(PlayState.Paused, first.GetComponent<PlayableDirector>().state);
        Assert.Equal(Color.black, Find("Map2").GetComponent<SpriteRenderer>().color);
        Assert.Equal(PlayState.Playing, Find("Map2").GetComponent<PlayableDirector>().state);
    }

    [Fact]
    public void MemoryKeepsPairsTurnsMissesBackAndWinsWithPoints()
    {
        Start(Scenes.Game);
        Do("wait 0.4", "click Play", "wait 0.4");
        Assert.Null(Find("Play"));
        MemoryCardController[][] pairs = Pairs();

        // A matching pair stays face up and can no longer be clicked. A mismatch is still up at
        // 0.9 seconds and has turned back by 1.1.
        Click(pairs[0]);
        Assert.All(pairs[0], c => Assert.True(c.flipped && !c.interactable));
        Click(pairs[1][0], pairs[2][0]);
        Do("wait 0.9");
        Assert.True(pairs[1][0].flipped && pairs[2][0].flipped);
        Do("wait 0.2");
        Assert.False(pairs[1][0].flipped || pairs[2][0].flipped);

        Click(pairs[1]);
        Click(pairs[2]);
        Do("wait 0.4");
        // 290 points after the three matches and the one miss above.
        Assert.Equal("290", Find("Points").GetComponent<Text>().text);
        Do("click WinRestart", "wait 0.4");
        Assert.All(Pairs().SelectMany(p => p), c => Assert.True(!c.flipped && c.interactable));
    }

    [Fact]
    public void MemoryLosesAtTheMissesAllowedAndRestartsFromEachButton()
    {
        Start(Scenes.Game);
        Do("click Play", "wait 0.4");
        MemoryCardController[][] pairs = Pairs();
        Click(pairs[0][0]);
        Do("click Restart", "wait 0.4");
        Assert.False(pairs[0][0].flipped);

        // Pairs is read again so that the groups match the board after Restart.
        pairs = Pairs();
        // LoseRestart is absent before each miss and shown after the third, so three misses end
        // the game; wait 1.1 lets each miss turn back before the next clicks.
        for (int miss = 0; miss < 3; ++miss)
        {
            Assert.Null(Find("LoseRestart"));
            Click(pairs[0][0], pairs[1][0]);
            Do("wait 1.1");
        }
        Assert.NotNull(Find("LoseRestart"));
        Do("click LoseRestart", "wait 0.4");
        Assert.NotNull(Find("Card1"));

        Do("click Help", "wait 0.4");
        Assert.NotNull(Find("Play"));
        Do("click Home", "wait 1");
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void AudioMutesAndUnmutesTheSoundsAndItsIcon()
    {
        Start(Scenes.Game);
        Do("click Play", "wait 0.4", "click Card1");
        Assert.Equal(1, Sounds);
        // Clicking Card2 after muting logs no sound. The AudioOff icon then holds across the trip
        // to Main, and after unmuting there the whole route logs one more sound.
        Do("click Audio", "click Card2");
        Assert.Equal("AudioOff", Sprite("Audio"));
        Assert.Equal(1, Sounds);

        Do("click Home", "wait 1", "click Main", "wait 1");
        Assert.Equal("AudioOff", Sprite("Audio"));
        Do("click Audio", "click Home", "wait 1", "click Game", "wait 1");
        Assert.Equal("AudioOn", Sprite("Audio"));
        Assert.Equal(2, Sounds);
    }

    [Fact]
    public void LoginIsKeptUntilLogout()
    {
        Engine.Reset();
        ApplicationController app = ApplicationController.Instance;
        // Login runs as a coroutine on the singleton, and Engine.Run(1) advances the engine before
        // DidLogin is checked.
        app.StartCoroutine(app.Login("0000"));
        Engine.Run(1);
        Assert.True(app.DidLogin());
        app.Logout();
        Assert.False(app.DidLogin());
    }

    [Fact]
    public void ScenesLoadByEnumAndIndexAndGoBackThroughHistory()
    {
        Start(Scenes.Home);
        ApplicationController app = ApplicationController.Instance;
        List<Scenes> loaded = new List<Scenes>();
        app.OnSceneLoaded += loaded.Add;
        // With no history yet, Back loads nothing. The loads then go Game, Main, Home. The three
        // Backs give only Main and Game: the history is empty by then, so the third Back loads
        // nothing and the scene stays Game.
        app.Back();
        Engine.Run(1);
        Assert.Empty(loaded);

        app.Back(Scenes.Game);
        Engine.Run(1);
        app.LoadScene((int)Scenes.Main);
        Engine.Run(1);
        app.LoadScene(Scenes.Home);
        Engine.Run(1);
        for (int i = 0; i < 3; ++i)
        {
            app.Back();
            Engine.Run(1);
        }
        Assert.Equal(new[] { Scenes.Game, Scenes.Main, Scenes.Home, Scenes.Main, Scenes.Game }, loaded);
        Assert.Equal("Game", Scene);

        app.UnloadScene(Scenes.Game);
        Assert.False(SceneManager.GetSceneByBuildIndex((int)Scenes.Game).isLoaded);
    }

    [Fact]
    public void LoadImageGivesASpriteOfThePngOrLogsTheError()
    {
        Start(Scenes.Home);
        ApplicationController app = ApplicationController.Instance;
        Sprite sprite = null;
        bool failed = false;
        // One file URL points to a 128 by 64 PNG beside the build and one to a missing file. After
        // one step, the first callback holds the sprite, the second never runs, and the output
        // names the missing image.
        app.LoadImage(new Uri(Path.Combine(AppContext.BaseDirectory, "Resources/Logo/Logo0.png")).AbsoluteUri, s => sprite = s);
        app.LoadImage("file:///no/such/image.png", s => failed = true);
        Engine.Step();
        Assert.Equal(128, sprite.rect.width);
        Assert.Equal(64, sprite.texture.height);
        Assert.False(failed);
        Assert.Contains("image.png", output.ToString());
    }

    [Fact]
    public void SpriteSheetPlaysOnceThenPausesAndStops()
    {
        Start(Scenes.Intro);
        SpriteSheetAnimation animation = Find("Logo").GetComponent<SpriteSheetAnimation>();
        // After a second, PlayOnce has ended on the first frame, Logo0. Pause keeps the frame that
        // Play reached, and Stop returns the sprite to Logo0 at once.
        animation.PlayOnce();
        Do("wait 1");
        Assert.Equal("Logo0", Sprite("Logo"));
        animation.Play();
        Do("wait 0.25");
        animation.Pause();
        string paused = Sprite("Logo");
        Do("wait 0.5");
        Assert.NotEqual("Logo0", paused);
        Assert.Equal(paused, Sprite("Logo"));
        animation.Stop();
        Assert.Equal("Logo0", Sprite("Logo"));
    }
}
