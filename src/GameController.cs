/*
 * Switches the game scene's canvas states in response to MemoryController events. Start shows
 * play, win writes the points and shows the win state, and lose shows the lose state. It opens on
 * the intro state.
 */
using UnityEngine;

public class GameController : StateMachine
{
    public MemoryController memoryController;

    public void ShowGame()
    {
        ChangeState<GamePlayState>();
    }

    public void ShowIntro()
    {
        ChangeState<GameIntroState>();
    }

    public void ShowWin()
    {
        ChangeState<GameWinState>();
    }

    public void ShowLose()
    {
        ChangeState<GameLoseState>();
    }

    void Awake()
    {
        // memoryController is not searched for here, so it must be assigned before Awake runs.
        memoryController.onStart.AddListener(Memory_OnStart);
        memoryController.onWin.AddListener(Memory_OnWin);
        memoryController.onLose.AddListener(Memory_OnLose);
    }

    void Start()
    {
        ShowIntro();
    }

    void Memory_OnStart()
    {
        ShowGame();
    }

    void Memory_OnWin(int points)
    {
        GetState<GameWinState>().points.text = points.ToString();

        ShowWin();
    }

    void Memory_OnLose()
    {
        ShowLose();
    }
}
