/*
 * Canvas state shown before play and again when help is chosen.
 */
using UnityEngine;

public class GameIntroState : BaseGameState
{
}
