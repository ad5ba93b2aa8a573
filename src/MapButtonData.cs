/*
 * Asset of colours MapButtonController uses for the default and selected states.
 */
using UnityEngine;

[CreateAssetMenu()]
public class MapButtonData : ScriptableObject
{
    public Color defaultColor = Color.white;
    public Color selectedColor = Color.black;
    public Color outlineColor = Color.black;
}
