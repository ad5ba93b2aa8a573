/*
 * Main-scene canvas state for instructions, the state MainController opens on.
 */
using UnityEngine;

public class MainInstructionsState : BaseMainState
{
}
