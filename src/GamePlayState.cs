/*
 * Canvas state GameController enters when the memory game starts.
 */
using UnityEngine;

public class GamePlayState : BaseGameState
{
}
