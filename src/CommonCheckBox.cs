/*
 * Binds a tk2d toggle to the stored music or sound setting, or quits the application when toggled.
 */
using UnityEngine;

public class CommonCheckBox : MonoBehaviour
{

    public enum CheckBoxActions { NONE, MUSIC, SOUND, EXIT };
    public CheckBoxActions action = CheckBoxActions.NONE;

    tk2dUIToggleControl control;

    // Use this for initialization
    void Start()
    {
        control = GetComponent<tk2dUIToggleControl>();

        if (action == CheckBoxActions.MUSIC)
        {
            control.IsOn = Manager.IsMusic;
        }
        if (action == CheckBoxActions.SOUND)
        {
            control.IsOn = Manager.IsSound;
        }

        // The handler is subscribed after IsOn is initialized, so that first assignment never runs
        // Toggle.
        control.OnToggle += Toggle;
    }

    void Toggle(tk2dUIToggleButton button)
    {
        if (action == CheckBoxActions.MUSIC)
        {
            Manager.IsMusic = button.IsOn;
        }

        if (action == CheckBoxActions.SOUND)
        {
            Manager.IsSound = button.IsOn;
        }

        if (action == CheckBoxActions.EXIT)
        {
            // Any toggle quits, whichever way the box flips.
            Application.Quit();
        }
    }
}
