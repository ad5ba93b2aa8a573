/*
 * Win canvas state; GameController writes the points into its text before entering it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameWinState : BaseGameState
{
    public Text points;
}
