/*
 * Canvas state GameController enters when the memory game reports a loss.
 */
using UnityEngine;

public class GameLoseState : BaseGameState
{
}
