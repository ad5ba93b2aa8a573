using UnityEngine;

/// <summary>
/// The clip of each sound type; SFX loads it from Resources as SFXSettings.
/// </summary>
[CreateAssetMenu()]
public class SFXData : ScriptableObject
{
    public enum Type { ButtonDefault }

    public AudioClip buttonDefault;

    public AudioClip GetClip(Type type)
    {
        switch (type)
        {
            case Type.ButtonDefault:
                return buttonDefault;
        }

        return null;
    }
}
