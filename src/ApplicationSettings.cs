/*
 * Asset holding the app's first scene, which ApplicationController loads from Resources.
 */
using UnityEngine;

[CreateAssetMenu()]
public class ApplicationSettings : ScriptableObject
{
    [Space]
    public ApplicationController.Scenes firstScene;
}
