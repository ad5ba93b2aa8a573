/*
 * Main-scene canvas state entered through MainController.ShowDefault.
 */
using UnityEngine;

public class MainDefaultState : BaseMainState
{
}
