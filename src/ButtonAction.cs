/*
 * Base for components that run Execute whenever their Button is clicked; subclasses put the action
 * in Execute.
 */
using CustomUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonAction : CustomUIBehaviour
{
    public Button button;

    protected override void OnEnable()
    {
        base.OnEnable();

        // The listener is added on every enable and removed on disable, so it is not registered
        // twice across cycles.
        button.onClick.AddListener(Execute);
    }

    protected override void OnDisable()
    {
        if (button)
        {
            button.onClick.RemoveListener(Execute);
        }
    }

    public virtual void Execute()
    {
        
    }

    protected override void FindObjects()
    {
        base.FindObjects();

        // RequireComponent keeps a Button on this GameObject, so this lookup has one to find.
        if (!button)
        {
            button = GetComponent<Button>();
        }
    }

    
}
