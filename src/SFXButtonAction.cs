/// <summary>
/// A button action that plays the configured sound type on each click.
/// </summary>
public class SFXButtonAction : ButtonAction
{
    public SFXData.Type type;

    public override void Execute()
    {
        base.Execute();

        SFX.Instance.PlayOneShot(type);
    }
}
