/*
 * A floating-menu button that mutes or unmutes all audio by toggling AudioListener.volume between
 * 0 and 1, and shows the matching sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioToggleButtonAction : BaseFloatingMenuButtonAction
{
    public Sprite audioOnSprite;
    public Sprite audioOffSprite;
    public Image image;

    public override void Execute()
    {
        base.Execute();

        // Any nonzero volume counts as on, so 0.5 turns to 0 and 0 turns to 1.
        AudioListener.volume = (AudioListener.volume == 0.0f) ? (1.0f) : (0.0f);

        UpdateLayout();
    }

    protected override void UpdateLayout()
    {
        base.UpdateLayout();

        image.sprite = (AudioListener.volume == 0.0f) ? (audioOffSprite) : (audioOnSprite);
    }

    protected override void FindObjects()
    {
        base.FindObjects();

        if (!image)
        {
            image = GetComponent<Image>();
        }
    }
}
